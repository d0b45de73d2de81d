// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (the host cannot be had
// here): symbol tables, their records, views and layouts, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class SymbolTableRecord : DBObject
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { AssertWriteEnabled(); name = value; }
        }
    }

    /// <summary>Records by name, names compared without case; the order of adding is kept.</summary>
    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private List<ObjectId> records = new List<ObjectId>();

        private ObjectId Find(string name)
        {
            foreach (ObjectId id in records)
                if (!id.IsErased && string.Equals(((SymbolTableRecord)id.Object).Name, name, StringComparison.OrdinalIgnoreCase))
                    return id;
            return ObjectId.Null;
        }

        public bool Has(string name) { return !Find(name).IsNull; }

        public ObjectId this[string name]
        {
            get
            {
                ObjectId id = Find(name);
                if (id.IsNull) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
                return id;
            }
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name)) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            record.Name = NameOnAdd(record.Name);
            if (Has(record.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateKey);
            AssertWriteEnabled();
            ObjectId id = Database.Register(record);
            record.OwnerId = ObjectId;
            records.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator()
        {
            return records.FindAll(id => !id.IsErased).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal virtual string NameOnAdd(string name) { return name; }
    }

    public class RegAppTable : SymbolTable { }

    public class RegAppTableRecord : SymbolTableRecord { }


    public class BlockTable : SymbolTable
    {
        private int anonymous;

        /// <summary>A name "*U" is anonymous: the table makes it unique.</summary>
        internal override string NameOnAdd(string name)
        {
            return string.Equals(name, "*U", StringComparison.OrdinalIgnoreCase) || name.StartsWith("*U", StringComparison.OrdinalIgnoreCase) ? "*U" + (++anonymous) : name;
        }
    }

    /// <summary>A block definition: the ids of its entities in the order they were appended.</summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public static readonly string ModelSpace = "*Model_Space";
        public static readonly string PaperSpace = "*Paper_Space";

        private List<ObjectId> entities = new List<ObjectId>();

        public ObjectId LayoutId { get; set; }
        public bool IsAnonymous { get { return Name != null && Name.StartsWith("*U", StringComparison.OrdinalIgnoreCase); } }
        public bool IsLayout { get { return !LayoutId.IsNull; } }

        public ObjectId AppendEntity(Entity entity)
        {
            AssertWriteEnabled();
            ObjectId id = Database.Register(entity);
            entity.OwnerId = ObjectId;
            entities.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() { return entities.FindAll(id => !id.IsErased).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>The references to this block, erased ones too.</summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
        {
            // Both flags are ignored here. With directOnly false, AutoCAD also returns references
            // that reach this block through nested blocks.
            var ids = new ObjectIdCollection();
            foreach (DBObject obj in Database.Objects)
                if (obj is BlockReference br && br.BlockTableRecord == ObjectId) ids.Add(obj.ObjectId);
            return ids;
        }

        /// <summary>The record alone, without its entities.</summary>
        public override object Clone()
        {
            var copy = (BlockTableRecord)base.Clone();
            copy.entities = new List<ObjectId>();
            copy.LayoutId = ObjectId.Null;
            return copy;
        }
    }

    public class ViewTableRecord : SymbolTableRecord
    {
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 297;
        public double Width { get; set; } = 420;
        public Point3d Target { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewTwist { get; set; }

        internal ViewTableRecord Copy()
        {
            return new ViewTableRecord { CenterPoint = CenterPoint, Height = Height, Width = Width, Target = Target, ViewDirection = ViewDirection, ViewTwist = ViewTwist };
        }
    }

    public class Layout : PlotSettings
    {
        public Layout() : base(false) { }

        internal Layout(bool modelType) : base(modelType) { }

        public string LayoutName { get; set; }
        public ObjectId BlockTableRecordId { get; internal set; }
    }

    /// <summary>The layouts of the working database: "Model" and "Layout1" to begin with.</summary>
    public class LayoutManager
    {
        private readonly Database db;
        private readonly List<Layout> layouts = new List<Layout>();
        private string current = "Model";

        internal LayoutManager(Database db)
        {
            this.db = db;
            var bt = (BlockTable)db.BlockTableId.Object;
            AddLayout("Model", bt[BlockTableRecord.ModelSpace]);
            AddLayout("Layout1", bt[BlockTableRecord.PaperSpace]);
        }

        public static LayoutManager Current { get { return HostApplicationServices.WorkingDatabase.Layouts; } }

        private ObjectId AddLayout(string name, ObjectId btr)
        {
            var layout = new Layout(name == "Model") { LayoutName = name, BlockTableRecordId = btr };
            ObjectId id = db.Register(layout);
            ((BlockTableRecord)btr.Object).LayoutId = id;
            layouts.Add(layout);
            return id;
        }

        private Layout Find(string name)
        {
            return layouts.Find(l => !l.IsErased && string.Equals(l.LayoutName, name, StringComparison.OrdinalIgnoreCase));
        }

        public string CurrentLayout
        {
            get { return current; }
            set
            {
                Layout layout = Find(value);
                if (layout == null) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
                current = layout.LayoutName;
                db.CurrentSpaceId = layout.BlockTableRecordId;
            }
        }

        public ObjectId GetLayoutId(string name)
        {
            Layout layout = Find(name);
            return layout == null ? ObjectId.Null : layout.ObjectId;
        }

        /// <summary>A new paper layout with a block record of its own.</summary>
        public ObjectId CreateLayout(string name)
        {
            if (Find(name) != null) throw new Runtime.Exception(ErrorStatus.DuplicateKey);
            var bt = (BlockTable)db.BlockTableId.Object;
            db.Building = true;
            try
            {
                ObjectId btr = bt.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace + (layouts.Count - 2) });
                return AddLayout(name, btr);
            }
            finally
            {
                db.Building = false;
            }
        }
    }
}
