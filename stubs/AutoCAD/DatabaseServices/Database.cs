// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (the host cannot be had
// here): an in-memory drawing database with object ids, objects and transactions. An object
// opened for write, or added, in a transaction is put back as it was when the transaction is
// aborted or disposed without Commit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
        ForNotify = 2
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(DBObject obj) { Object = obj; }

        internal DBObject Object { get; }

        public static ObjectId Null { get { return new ObjectId(); } }
        public bool IsNull { get { return Object == null; } }
        public bool IsErased { get { return Object != null && Object.IsErased; } }
        public bool IsValid { get { return Object != null; } }
        public Database Database { get { return Object?.Database; } }
        public RXClass ObjectClass { get { return new RXClass(Object.ClassName); } }
        public Handle Handle { get { return Object == null ? new Handle() : Object.Handle; } }

        public bool Equals(ObjectId other) { return ReferenceEquals(Object, other.Object); }
        public override bool Equals(object obj) { return obj is ObjectId id && Equals(id); }
        public override int GetHashCode() { return Object == null ? 0 : Object.GetHashCode(); }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.Equals(b); }
        public static bool operator !=(ObjectId a, ObjectId b) { return !a.Equals(b); }

        public override string ToString() { return Object == null ? "(0)" : "(" + Object.Number + ")"; }
    }

    public abstract class DBObject : GraphicsInterface.Drawable, IDisposable
    {
        internal long Number;
        private List<TypedValue> xdata = new List<TypedValue>();
        private List<ObjectId> reactors = new List<ObjectId>();

        public ObjectId ObjectId { get; internal set; }
        public ObjectId OwnerId { get; internal set; }
        public Database Database { get; internal set; }
        public bool IsErased { get; internal set; }
        public ObjectId ExtensionDictionary { get; private set; }
        public Handle Handle { get { return new Handle(Number); } }
        public bool IsWriteEnabled { get { return Database != null && Database.TransactionManager.IsWritable(this); } }

        public RXClass GetRXClass() { return new RXClass(ClassName); }

        /// <summary>The host's class name of the object, as ObjectId.ObjectClass gives it.</summary>
        internal virtual string ClassName { get { return "AcDb" + GetType().Name; } }

        /// <summary>Opening for write inside a transaction keeps the state to roll back to.</summary>
        public void UpgradeOpen()
        {
            // Nothing checks how the object was opened. The top transaction only keeps its state
            // to roll back to, and outside any transaction the call does nothing; the host
            // switches the object's open mode to write.
            Database?.TransactionManager.Opened(this);
        }

        /// <summary>
        /// The object stays write-enabled here, unlike the host, where this turns an object opened
        /// for write back to read.
        /// </summary>
        public void DowngradeOpen() { }

        /// <summary>An object of the drawing changes only while a transaction has it open for write.</summary>
        protected internal void AssertWriteEnabled()
        {
            if (Database != null && !Database.Building && !IsWriteEnabled) throw new Runtime.Exception(ErrorStatus.NotOpenForWrite);
        }

        public void Erase() { Erase(true); }

        public void Erase(bool erasing)
        {
            AssertWriteEnabled();
            IsErased = erasing;
        }

        /// <summary>
        /// All extended data, application by application. Setting it replaces the data of each
        /// application the buffer names and keeps the others; an application named with nothing
        /// after it loses its data.
        /// </summary>
        public ResultBuffer XData
        {
            get { return xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray()); }
            set
            {
                AssertWriteEnabled();
                if (value == null) return;
                // No check is made that each named application is in the RegApp table; the host
                // refuses xdata for an application not registered there.
                foreach (List<TypedValue> group in Groups(value.AsArray()))
                {
                    string app = (string)group[0].Value;
                    List<TypedValue> kept = new List<TypedValue>();
                    foreach (List<TypedValue> old in Groups(xdata.ToArray()))
                        if (!string.Equals((string)old[0].Value, app, StringComparison.OrdinalIgnoreCase)) kept.AddRange(old);
                    if (group.Count > 1) kept.AddRange(group);
                    xdata = kept;
                }
            }
        }

        private static IEnumerable<List<TypedValue>> Groups(TypedValue[] values)
        {
            List<TypedValue> group = null;
            foreach (TypedValue v in values)
            {
                if (v.TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                {
                    if (group != null) yield return group;
                    group = new List<TypedValue>();
                }
                if (group != null) group.Add(v);
            }
            if (group != null) yield return group;
        }

        public ResultBuffer GetXDataForApplication(string appName)
        {
            foreach (List<TypedValue> group in Groups(xdata.ToArray()))
                if (string.Equals((string)group[0].Value, appName, StringComparison.OrdinalIgnoreCase))
                    return new ResultBuffer(group.ToArray());
            return null;
        }

        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull) return;
            AssertWriteEnabled();
            var dict = new DBDictionary();
            ExtensionDictionary = Database.Register(dict);
            dict.OwnerId = ObjectId;
        }

        public ObjectIdCollection GetPersistentReactorIds() { return new ObjectIdCollection(reactors.ToArray()); }

        public void AddPersistentReactor(ObjectId id)
        {
            // Unlike the host, the object need not be open for write: the top transaction, if any,
            // only takes a snapshot.
            Database?.TransactionManager.Opened(this);
            if (!reactors.Contains(id)) reactors.Add(id);
        }

        public void RemovePersistentReactor(ObjectId id)
        {
            Database?.TransactionManager.Opened(this);
            reactors.Remove(id);
        }

        /// <summary>A copy that is not in any database.</summary>
        public virtual object Clone()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.Restore(Snapshot());
            copy.ObjectId = ObjectId.Null;
            copy.OwnerId = ObjectId.Null;
            copy.Database = null;
            copy.IsErased = false;
            copy.ExtensionDictionary = ObjectId.Null;
            copy.Number = 0;
            copy.reactors = new List<ObjectId>();
            return copy;
        }

        public void Dispose() { }

        /// <summary>All fields, with lists (and lists of lists) and dictionaries copied.</summary>
        internal Dictionary<FieldInfo, object> Snapshot()
        {
            var state = new Dictionary<FieldInfo, object>();
            for (Type t = GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    state[f] = Copy(f.GetValue(this));
            return state;
        }

        private static object Copy(object v)
        {
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(Copy(item));
                return copy;
            }
            if (v is ICollection && v.GetType().IsGenericType)
                return Activator.CreateInstance(v.GetType(), v);
            return v;
        }

        internal void Restore(Dictionary<FieldInfo, object> state)
        {
            foreach (var kv in state) kv.Key.SetValue(this, kv.Value);
        }
    }

    public class Database : IDisposable
    {
        private long next = 1;
        private static long databases;

        /// <summary>Where the host hands its native database: a number of this database's own.</summary>
        public IntPtr UnmanagedObject { get; } = new IntPtr(System.Threading.Interlocked.Increment(ref databases));

        public Database() : this(true, false) { }

        /// <summary>
        /// Both arguments are ignored, so every database gets this default content, where the host
        /// gives an empty database when buildDefaultDrawing is false. The default holds only the
        /// two spaces, layer 0, the ACAD application and the group dictionary, far less than the
        /// host's default drawing.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            Building = true;
            TransactionManager = new TransactionManager(this);
            var bt = new BlockTable();
            BlockTableId = Register(bt);
            var rat = new RegAppTable();
            RegAppTableId = Register(rat);
            rat.Add(new RegAppTableRecord { Name = "ACAD" });
            var model = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
            CurrentSpaceId = bt.Add(model);
            bt.Add(new BlockTableRecord { Name = BlockTableRecord.PaperSpace });
            Layouts = new LayoutManager(this);
            var lt = new LayerTable();
            LayerTableId = Register(lt);
            Clayer = lt.Add(new LayerTableRecord { Name = "0" });
            var nod = new DBDictionary();
            NamedObjectsDictionaryId = Register(nod);
            var groups = new DBDictionary();
            GroupDictionaryId = nod.SetAt("ACAD_GROUP", groups);
            Building = false;
        }

        /// <summary>Set while the database changes itself, outside the plug-ins' transactions.</summary>
        internal bool Building { get; set; }

        /// <summary>Runs a change the host makes on its own (not through an object the caller opened).</summary>
        internal void Internally(Action change)
        {
            bool was = Building;
            Building = true;
            try { change(); }
            finally { Building = was; }
        }

        public ObjectId LayerTableId { get; }
        public ObjectId NamedObjectsDictionaryId { get; }
        public ObjectId GroupDictionaryId { get; }
        public ObjectId Clayer { get; set; }
        public Color Cecolor { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);

        private readonly List<DBObject> all = new List<DBObject>();

        internal IEnumerable<DBObject> Objects { get { return all; } }

        /// <summary>The object with the handle; throws when the drawing has none.</summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle handle, int identifier)
        {
            // createIfNotFound and identifier are ignored: an unknown handle always throws, even
            // where the host, asked to create, would give a new id.
            if (!TryGetObjectId(handle, out ObjectId id)) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            return id;
        }

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            DBObject obj = all.Find(o => o.Number == handle.Value);
            id = obj == null ? ObjectId.Null : obj.ObjectId;
            return obj != null;
        }

        /// <summary>The file the drawing was opened from: none, as the host opens new drawings only.</summary>
        public string OriginalFileName { get { return ""; } }

        public ObjectId BlockTableId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId CurrentSpaceId { get; internal set; }
        public TransactionManager TransactionManager { get; }
        internal LayoutManager Layouts { get; }

        /// <summary>Gives the object its id in this database.</summary>
        internal ObjectId Register(DBObject obj)
        {
            if (obj.ObjectId.IsNull)
            {
                obj.Number = next++;
                obj.Database = this;
                obj.ObjectId = new ObjectId(obj);
                all.Add(obj);
                TransactionManager.Added(obj);
            }
            return obj.ObjectId;
        }

        public void Dispose() { }
    }

    public static class HostApplicationServices
    {
        private static Database working;

        /// <summary>The database of the open document unless another one is set.</summary>
        public static Database WorkingDatabase
        {
            get { return working ?? ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database; }
            set { working = value; }
        }
    }

    public class TransactionManager
    {
        private readonly Database db;
        private readonly Stack<Transaction> open = new Stack<Transaction>();

        internal TransactionManager(Database db) { this.db = db; }

        public Transaction TopTransaction { get { return open.Count == 0 ? null : open.Peek(); } }
        public int NumberOfActiveTransactions { get { return open.Count; } }

        public Transaction StartTransaction()
        {
            var tr = new Transaction(this);
            open.Push(tr);
            return tr;
        }

        internal void Opened(DBObject obj) { TopTransaction?.Keep(obj); }

        /// <summary>Opened for write, or added, in a transaction still open.</summary>
        internal bool IsWritable(DBObject obj)
        {
            foreach (Transaction tr in open) if (tr.Has(obj) || tr.added.Contains(obj)) return true;
            return false;
        }

        internal void Added(DBObject obj) { TopTransaction?.added.Add(obj); }

        internal void End(Transaction tr)
        {
            while (open.Count > 0 && open.Peek() != tr) open.Pop().Abort();
            if (open.Count > 0) open.Pop();
        }
    }

    public class Transaction : IDisposable
    {
        private readonly TransactionManager manager;
        private readonly Dictionary<DBObject, Dictionary<FieldInfo, object>> kept = new Dictionary<DBObject, Dictionary<FieldInfo, object>>();
        internal readonly List<DBObject> added = new List<DBObject>();
        private bool ended;

        internal Transaction(TransactionManager manager) { this.manager = manager; }

        public TransactionManager TransactionManager { get { return manager; } }

        internal bool Has(DBObject obj) { return kept.ContainsKey(obj); }

        internal void Keep(DBObject obj)
        {
            if (!kept.ContainsKey(obj)) kept[obj] = obj.Snapshot();
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
        {
            // forceOpenOnLockedLayer is ignored because layers never lock here; the host refuses
            // to open an entity on a locked layer for write unless it is set.
            return GetObject(id, mode, openErased);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new Runtime.Exception(ErrorStatus.NullObjectId);
            if (id.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
            if (mode == OpenMode.ForWrite) Keep(id.Object);
            return id.Object;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            // With add true nothing happens, as Register already put the object in the top
            // transaction's added list; in the host, the transaction manages a new object only
            // once it is passed here.
            if (!add) obj.IsErased = true;
        }

        /// <summary>An inner transaction hands what it kept on to the one around it.</summary>
        public void Commit()
        {
            if (ended) return;
            ended = true;
            manager.End(this);
            Transaction outer = manager.TopTransaction;
            if (outer == null) return;
            foreach (var kv in kept)
                if (!outer.kept.ContainsKey(kv.Key)) outer.kept[kv.Key] = kv.Value;
            outer.added.AddRange(added);
        }

        public void Abort()
        {
            if (ended) return;
            ended = true;
            manager.End(this);
            foreach (var kv in kept) kv.Key.Restore(kv.Value);
            foreach (DBObject obj in added) obj.IsErased = true;
        }

        public void Dispose() { Abort(); }
    }
}
