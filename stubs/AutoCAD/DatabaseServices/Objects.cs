// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (the host cannot be had
// here): handles, extents, collections, dictionaries, xrecords, groups and layers, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct Handle
    {
        public Handle(long value) { Value = value; }

        public long Value { get; }

        public override string ToString() { return Value.ToString("X"); }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        internal static Extents3d? Of(IEnumerable<Point3d> points)
        {
            List<Point3d> p = points.ToList();
            if (p.Count == 0) return null;
            return new Extents3d(new Point3d(p.Min(q => q.X), p.Min(q => q.Y), p.Min(q => q.Z)), new Point3d(p.Max(q => q.X), p.Max(q => q.Y), p.Max(q => q.Z)));
        }

        public override string ToString() { return "(" + MinPoint + "," + MaxPoint + ")"; }
    }

    public class DBObjectCollection : IEnumerable, IDisposable
    {
        private readonly List<DBObject> items = new List<DBObject>();

        public int Count { get { return items.Count; } }
        public DBObject this[int index] { get { return items[index]; } }
        public int Add(DBObject obj) { items.Add(obj); return items.Count - 1; }
        public void Remove(DBObject obj) { items.Remove(obj); }
        public bool Contains(DBObject obj) { return items.Contains(obj); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public void Dispose() { }
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>, IDisposable
    {
        private readonly List<ObjectId> items = new List<ObjectId>();

        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { items.AddRange(ids); }

        public int Count { get { return items.Count; } }
        public ObjectId this[int index] { get { return items[index]; } }
        public int Add(ObjectId id) { items.Add(id); return items.Count - 1; }
        public void Remove(ObjectId id) { items.Remove(id); }
        public bool Contains(ObjectId id) { return items.Contains(id); }
        public IEnumerator<ObjectId> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public struct DBDictionaryEntry
    {
        internal DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }

        public string Key { get; }
        public ObjectId Value { get; }
    }

    /// <summary>Objects by key, keys compared without case.</summary>
    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private List<DBDictionaryEntry> entries = new List<DBDictionaryEntry>();

        private int Find(string key) { return entries.FindIndex(e => !e.Value.IsErased && string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase)); }

        public int Count { get { return entries.Count(e => !e.Value.IsErased); } }
        public bool Contains(string key) { return Find(key) >= 0; }

        public ObjectId GetAt(string key)
        {
            int i = Find(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            return entries[i].Value;
        }

        /// <summary>Puts the object under the key, adding it to the database.</summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            AssertWriteEnabled();
            ObjectId id = Database.Register(value);
            value.OwnerId = ObjectId;
            int i = Find(key);
            if (i >= 0) entries[i] = new DBDictionaryEntry(entries[i].Key, id); else entries.Add(new DBDictionaryEntry(key, id));
            return id;
        }

        /// <summary>
        /// Here Remove by key returns nothing, unlike the host's, which gives the ObjectId of the
        /// entry it took out.
        /// </summary>
        public void Remove(string key)
        {
            int i = Find(key);
            if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound);
            AssertWriteEnabled();
            entries.RemoveAt(i);
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator() { return entries.Where(e => !e.Value.IsErased).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    /// <summary>A named set of entities; each member holds the group as a persistent reactor.</summary>
    public class Group : DBObject
    {
        private List<ObjectId> members = new List<ObjectId>();

        public Group() { }
        public Group(string description, bool selectable) { Description = description; Selectable = selectable; }

        public string Description { get; set; }
        public bool Selectable { get; set; } = true;
        public int NumEntities { get { return members.Count; } }

        public void Append(ObjectId id)
        {
            AssertWriteEnabled();
            if (members.Contains(id)) return;
            members.Add(id);
            id.Object.AddPersistentReactor(ObjectId);
        }

        /// <summary>
        /// There is no write check here, unlike the host, which throws when a group not opened for
        /// write is changed; Append here does check.
        /// </summary>
        public void Remove(ObjectId id)
        {
            members.Remove(id);
            id.Object.RemovePersistentReactor(ObjectId);
        }

        public ObjectId[] GetAllEntityIds() { return members.Where(m => !m.IsErased).ToArray(); }

        public bool Has(Entity ent) { return members.Contains(ent.ObjectId); }
    }

    public class LayerTable : SymbolTable { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
    }

    public class ResultBufferEnumerator : IEnumerator
    {
        private readonly TypedValue[] values;
        private int i = -1;

        internal ResultBufferEnumerator(TypedValue[] values) { this.values = values; }

        public TypedValue Current { get { return values[i]; } }
        object IEnumerator.Current { get { return values[i]; } }
        public bool MoveNext() { return ++i < values.Length; }
        public void Reset() { i = -1; }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>The class of an object, by the host's names (AcDbLine, AcDb3dSolid, …).</summary>
    public class RXClass
    {
        internal RXClass(string name) { Name = name; }

        public string Name { get; }
        /// <summary>
        /// The DXF name is made from the class name here: AcDbLine gives LINE, and
        /// AcDbBlockReference is special-cased to INSERT. The host keeps a registered name for each
        /// class, which can differ, as with AcDbPolyline, whose DXF name is LWPOLYLINE where this
        /// gives POLYLINE.
        /// </summary>
        public string DxfName { get { return Name == "AcDbBlockReference" ? "INSERT" : Name.StartsWith("AcDb") ? Name.Substring(4).ToUpperInvariant() : Name; } }
    }
}
