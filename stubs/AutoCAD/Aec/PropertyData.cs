// Stand-in for the CAD host's architectural property-set API (the host cannot be had here):
// property set definitions kept in the named-object dictionary, property sets kept in the
// extension dictionary of the object they belong to, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.Aec.PropertyData
{
    public enum DataType
    {
        Integer = 0,
        Real = 1,
        Text = 2,
        TrueFalse = 3
    }
}

namespace Autodesk.Aec.DatabaseServices
{
    /// <summary>A text note kept with an object.</summary>
    public class TextNote : DBObject
    {
        public string Note { get; set; } = "";
    }

    /// <summary>An architectural mass element: a body placed at its start point, turned by its rotation.</summary>
    public class MassElement : Entity
    {
        public Autodesk.AutoCAD.Geometry.Point3d StartPoint { get; set; }
        public double Rotation { get; set; }

        internal override string ClassName { get { return "AecDbMassElem"; } }

        internal override IEnumerable<Autodesk.AutoCAD.Geometry.Point3d> ExtentPoints() { return new[] { StartPoint }; }

        /// <summary>
        /// Only the start point moves in this stub, and Rotation is left unchanged; the host's mass
        /// element is turned as well as moved by a transform.
        /// </summary>
        public override void TransformBy(Autodesk.AutoCAD.Geometry.Matrix3d transform)
        {
            AssertWriteEnabled();
            StartPoint = StartPoint.TransformBy(transform);
        }
    }
}

namespace Autodesk.Aec.PropertyData.DatabaseServices
{
    public class PropertyDefinition
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DataType DataType { get; set; }

        /// <summary>
        /// Both methods have empty bodies in this stub, so a property definition gets no standard
        /// or database defaults, unlike the host's API, which sets them.
        /// </summary>
        public void SetToStandard(Database db) { }
        public void SubSetDatabaseDefaults(Database db) { }
    }

    public class PropertyDefinitionCollection : IEnumerable
    {
        private readonly List<PropertyDefinition> items = new List<PropertyDefinition>();

        public int Count { get { return items.Count; } }
        public PropertyDefinition this[int index] { get { return items[index]; } }
        public int Add(PropertyDefinition definition) { items.Add(definition); return items.Count - 1; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class PropertySetDefinition : DBObject
    {
        public string Name { get; internal set; }
        public string Description { get; set; }
        public PropertyDefinitionCollection Definitions { get; private set; } = new PropertyDefinitionCollection();

        public void SetToStandard(Database db) { Definitions = new PropertyDefinitionCollection(); }
        public void SubSetDatabaseDefaults(Database db) { }
    }

    /// <summary>The property set definitions of a drawing, by name.</summary>
    public class DictionaryPropertySetDefinitions
    {
        private const string Key = "AEC_PROPERTY_SET_DEFS";
        private readonly Database db;

        public DictionaryPropertySetDefinitions(Database db) { this.db = db; }

        private DBDictionary Dictionary(bool create)
        {
            var nod = (DBDictionary)db.NamedObjectsDictionaryId.Object;
            if (nod.Contains(Key)) return (DBDictionary)nod.GetAt(Key).Object;
            if (!create) return null;
            var dict = new DBDictionary();
            db.Internally(() => nod.SetAt(Key, dict));
            return dict;
        }

        public bool Has(string name, Transaction tr) { DBDictionary d = Dictionary(false); return d != null && d.Contains(name); }

        public ObjectId GetAt(string name)
        {
            DBDictionary d = Dictionary(false);
            if (d == null) throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.KeyNotFound);
            return d.GetAt(name);
        }

        public ObjectIdCollection Records
        {
            get { DBDictionary d = Dictionary(false); return new ObjectIdCollection(d == null ? new ObjectId[0] : d.Select(e => e.Value).ToArray()); }
        }

        public void AddNewRecord(string name, PropertySetDefinition definition)
        {
            definition.Name = name;
            DBDictionary d = Dictionary(true);
            db.Internally(() => d.SetAt(name, definition));
        }
    }

    public class PropertyValueUnitPair
    {
        internal PropertyValueUnitPair(object value) { Value = value; }

        public object Value { get; }
    }

    /// <summary>The values of one definition's properties for one object, by property id (index).</summary>
    public class PropertySet : DBObject
    {
        /// <summary>
        /// The values live only in this in-memory list, filled once by Fill at 986. A definition
        /// added to the set's definition later gets no slot, so GetAt for its id throws
        /// ArgumentOutOfRangeException. The host keeps these values in the drawing.
        /// </summary>
        private List<object> values = new List<object>();

        public ObjectId PropertySetDefinition { get; internal set; }
        public string PropertySetDefinitionName { get { return Definition.Name; } }

        private PropertySetDefinition Definition { get { return (PropertySetDefinition)PropertySetDefinition.Object; } }

        internal void Fill()
        {
            foreach (PropertyDefinition pd in Definition.Definitions)
                values.Add(pd.DataType == DataType.Text ? (object)"" : pd.DataType == DataType.Real ? 0.0 : (object)0);
        }

        public int PropertyNameToId(string name)
        {
            var defs = Definition.Definitions;
            for (int i = 0; i < defs.Count; i++)
                if (string.Equals(defs[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            throw new Autodesk.AutoCAD.Runtime.Exception(Autodesk.AutoCAD.Runtime.ErrorStatus.KeyNotFound);
        }

        public object GetAt(int id) { return values[id]; }

        public PropertyValueUnitPair GetValueAndUnitAt(int id) { return new PropertyValueUnitPair(values[id]); }

        public void SetAt(int id, object value)
        {
            AssertWriteEnabled();
            values[id] = value;
        }
    }

    /// <summary>Property sets attached to objects, in each object's extension dictionary.</summary>
    public static class PropertyDataServices
    {
        private const string Key = "AEC_PROPERTY_SETS";

        public static ObjectIdCollection GetPropertySets(DBObject obj)
        {
            if (obj.ExtensionDictionary.IsNull) return new ObjectIdCollection();
            var ext = (DBDictionary)obj.ExtensionDictionary.Object;
            if (!ext.Contains(Key)) return new ObjectIdCollection();
            return new ObjectIdCollection(((DBDictionary)ext.GetAt(Key).Object).Select(e => e.Value).ToArray());
        }

        public static void AddPropertySet(DBObject obj, ObjectId propertySetDefinitionId)
        {
            obj.CreateExtensionDictionary();
            var ext = (DBDictionary)obj.ExtensionDictionary.Object;
            var definition = (PropertySetDefinition)propertySetDefinitionId.Object;
            var set = new PropertySet { PropertySetDefinition = propertySetDefinitionId };
            obj.Database.Internally(() =>
            {
                if (!ext.Contains(Key)) ext.SetAt(Key, new DBDictionary());
                ((DBDictionary)ext.GetAt(Key).Object).SetAt(definition.Name, set);
            });
            set.Fill();
        }
    }
}
