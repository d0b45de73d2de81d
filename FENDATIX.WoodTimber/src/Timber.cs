/*
 * Loads a timber member from an AutoCAD object into a Timber instance with its dimensions,
 * endpoints, orientation angles and metadata. The object is either a block reference tagged with
 * this app's XData or a 3D solid carrying a matching property set. IsTimber and GetTimber consult
 * the shared Cache first, but only while TimberCacheIsEnabled. Otherwise GetTimber builds a new
 * Timber, whose constructor runs LoadTimberData in its own transaction. LoadTimberData dispatches
 * on the runtime type name to the block loader or the solid loader, then disposes the collected
 * objects and commits in a finally block. ContaisNULLSolids separately scans a block definition
 * for null solids without changing it.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using FendaTix.AutoCAD.Tools;
using FENDATIX.XData;
using System.Collections.Generic;
using Autodesk.Aec.PropertyData.DatabaseServices;
using Autodesk.Aec.DatabaseServices;
using System.Windows.Forms;
using FENDATIX.WoodTimber.BrepModel;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Entity = Autodesk.AutoCAD.DatabaseServices.Entity;
using Exception = System.Exception;

namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {
        /// <summary>
        /// Registered application name that marks timber XData. IsTimber looks for it among group
        /// code 1001 entries, and the block loader requires XDataReader to report it.
        /// </summary>
        public const string timberAppName = "TWS_PRO_3D_TIMBER";
        public List<THole> Holes;
        /// <summary>
        /// Returns true in three cases: the id is cached while caching is on; any XData entry with
        /// code 1001 names timberAppName; or the object's type name contains "Solid3d" and a
        /// property set definition name, uppercased, contains both "TEKWOODS" and "TIMBER".
        /// </summary>
        public static bool IsTimber(ObjectId id)
        {
            // Both operands are evaluated. A cache hit only counts while caching is enabled;
            // otherwise the drawing is read every time.
            if (Cache.ContainsKey(id) & TimberCacheIsEnabled)
            {
                return true;
            }
            using (Transaction tr = GlobalTools.NewTrans())
            {
                DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                ResultBuffer resultBuffer = obj.XData;
                if (resultBuffer != null)
                {
                    ResultBufferEnumerator resultBufferEnumerator = resultBuffer.GetEnumerator();
                    while (resultBufferEnumerator.MoveNext())
                    {
                        TypedValue typedValue = (TypedValue)resultBufferEnumerator.Current;
                        // Group code 1001 marks the start of an application's XData, so every
                        // application block attached to the object is checked, not just the first.
                        if (typedValue.TypeCode == 1001 && (string)typedValue.Value == timberAppName)
                        {
                            resultBuffer.Dispose();
                            obj.Dispose();
                            return true;
                        }
                    }
                    resultBuffer.Dispose();
                }
                ObjectIdCollection ids = null;
                // Property sets are fetched for any object but only inspected for solids, so a
                // block reference without the XData tag falls through to false.
                ids = PropertyDataServices.GetPropertySets(obj);
                if (obj.GetType().ToString().Contains("Solid3d"))
                {
                    foreach (ObjectId id2 in ids)
                    {
                        // For example, "TekWoods_Timber" uppercases to "TEKWOODS_TIMBER" and
                        // matches, while "TekWoods_Plate" does not.
                        string text = (tr.GetObject(id2, OpenMode.ForRead) as PropertySet).PropertySetDefinitionName.ToUpper();
                        if (text.Contains("TEKWOODS") && text.Contains("TIMBER"))
                        {
                            obj.Dispose();
                            return true;
                        }
                    }
                }
                obj.Dispose();
                return false;
            }
        }
        /// <summary>
        /// With caching enabled, every caller gets the same instance per id. A constructor that
        /// throws leaves nothing cached.
        /// </summary>
        public static Timber GetTimber(ObjectId id)
        {
            if (Cache.ContainsKey(id) & TimberCacheIsEnabled)
            {
                return Cache[id];
            }
            Timber timber = new(id);
            if (TimberCacheIsEnabled)
            {
                Cache.Add(id, timber);
            }
            return timber;
        }

        /// <summary>
        /// Ids of Groups found among the block reference's persistent reactors. The list is cleared
        /// and refilled on each block load.
        /// </summary>
        public List<ObjectId> GroupIds = new();

        /// <summary>
        /// Loading happens eagerly. If LoadTimberData throws, the exception propagates and the
        /// Timber_ModifyEnded handler is never attached.
        /// </summary>
        public Timber(ObjectId id)
        {
            TimberId = id;
            LoadTimberData();
            ModifyEnded += Timber_ModifyEnded;
        }

        /// <summary>
        /// Read from the XData key "BASEROTANGLE" for block timbers. The solid path does not set
        /// it.
        /// </summary>
        protected double BaseRotang { get; private set; }
        public ObjectId TimberId { get; private set; }
        public string ObjTyp { get; set; }
        public string Lay { get; set; }
        public string ACLayer { get; set; }
        public string Art_nr { get; set; }
        public string Code { get; set; }
        public double B { get; private set; }
        public double H { get; private set; }
        public double Length { get; private set; }
        public Vector3d Up { get; private set; }
        public Vector3d Direction { get; private set; }
        /// <summary>
        /// For block timbers this is the angle of Up projected onto the world YZ plane, in radians
        /// within [0, 2π].
        /// </summary>
        public double Rotangle { get; set; }
        public double BrRotation { get; private set; }
        /// <summary>
        /// P1 is the block insertion point, and P2 lies Length along the block normal. Only the
        /// block path sets them.
        /// </summary>
        public Point3d P1 { get; private set; }
        public Point3d P2 { get; private set; }
        public bool isNull { get; set; }
        public TEnds Ends { get; set; }
        public string Hnd { get; set; }
        public double Angle { get; set; }
        public string ArtNrERP { get; set; }
        public string Notes { get; set; }
        public Matrix3d ReferenceMatrix { get; set; }
        public Matrix3d BlockMatrix { get; set; }
        public Scale3d ScaleFactors { get; set; }
        public double Volume { get; set; }
        public double AreaNetto { get; set; }
        public double AreaBrutto { get; set; }
        public bool Is3dSolidTimber { get; set; }
        public BrepModel.BrepModel Model { get; set; }
        /// <summary>
        /// Dispatches on the exact type name, so only BlockReference and Solid3d are loaded. Any
        /// other entity leaves every property at its default.
        /// </summary>
        private void LoadTimberData()
        {
            using (Transaction tr = GlobalTools.NewTrans())
            {
                Stack<IDisposable> objects = new();
                try
                {
                    Entity ent = tr.GetObject(TimberId, OpenMode.ForRead) as Entity;
                    if (ent.GetType().Name == "BlockReference")
                    {
                        LoadTimberDataTimber(tr, objects);
                    }
                    else if (ent.GetType().Name == "Solid3d")
                    {
                        LoadSolidTimberData(tr, objects);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    // Commit runs even after an exception. Null solids erased by the block loader
                    // therefore stay erased when a later check throws.
                    GlobalTools.DisposeDBObjects(objects);
                    tr.Commit();
                }
            }
        }
        /// <summary>
        /// Reads groups, transforms, note and XData, and picks the first solid in the block
        /// definition. Dimensions come from that solid's bounds in block coordinates, and endpoints
        /// and angles from the reference. Throws "Can't load timber" when the XData is missing, its
        /// app name differs, OBJ_TYP is neither TIMBER3D nor PLATE3D, or no solid remains.
        /// </summary>
        private void LoadTimberDataTimber(Transaction tr, Stack<IDisposable> objects)
        {
            BlockReference brf = tr.GetObject(TimberId, OpenMode.ForRead) as BlockReference;

            GroupIds.Clear();
            // Reactor objects that are not Groups are opened and disposed but not kept.
            foreach (ObjectId grp in brf.GetPersistentReactorIds())
            {
                DBObject ent = tr.GetObject(grp, OpenMode.ForRead);
                if (ent is Group)
                {
                    GroupIds.Add(grp);
                }
                ent.Dispose();
            }

            ScaleFactors = brf.ScaleFactors;
            ReferenceMatrix = brf.CompoundObjectTransform;
            BlockMatrix = brf.BlockTransform;
            BlockTableRecord btr = tr.GetObject(brf.BlockTableRecord, OpenMode.ForWrite) as BlockTableRecord;
            if (brf.XData == null)
            {
                throw new Exception("Can't load timber");
            }

            // Any failure reading the extension dictionary is swallowed, for instance a reference
            // without one. In that case Notes keeps its previous value.
            try
            {
                DBDictionary dict = (DBDictionary)tr.GetObject(brf.ExtensionDictionary, OpenMode.ForRead, false);
                if (dict.Contains("AEC_TEXT_NOTE"))
                {
                    ObjectId id = dict.GetAt("AEC_TEXT_NOTE");
                    TextNote opt = (TextNote)tr.GetObject(id, OpenMode.ForRead, false);
                    Notes = opt.Note;
                    opt.Dispose();
                }
                else
                {
                    Notes = "";
                }
                dict.Dispose();
            }
            catch (Exception)
            {
            }
            ACLayer = brf.Layer;
            // The casts require the listed keys to hold strings and BASEROTANGLE a double; any
            // other value type raises InvalidCastException.
            XDataReader xd = new(brf.XData, timberAppName);
            if (xd.AppName != timberAppName)
            {
                throw new Exception("Can't load timber");
            }

            if ((string)xd.Data["OBJ_TYP"] != "TIMBER3D" && (string)xd.Data["OBJ_TYP"] != "PLATE3D")
            {
                throw new Exception("Can't load timber");
            }

            ObjTyp = (string)xd.Data["OBJ_TYP"];
            Lay = (string)xd.Data["LAY"];
            Art_nr = (string)xd.Data["ART_NR"];
            Code = (string)xd.Data["CODE"];
            BaseRotang = (double)xd.Data["BASEROTANGLE"];
            Hnd = brf.Handle.ToString();
            Solid3d solid = null;
            objects.Push(solid);
            // Null solids are erased before any solid is chosen, which is why the block record is
            // opened for write and why loading can change the drawing.
            foreach (ObjectId id in btr)
            {
                Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                if (ent is Solid3d)
                {
                    solid = (Solid3d)ent;
                    if (solid.IsNull)
                    {
                        solid.UpgradeOpen();
                        solid.Erase();
                        GlobalTools.Ed.WriteMessage("<< CLEANING SOLIDS>> : NULL SOLID DELETED!");
                    }
                    solid.Dispose();
                }
            }
            // Takes the first Solid3d in the definition; any further solids are ignored for the
            // dimensions and volume.
            foreach (ObjectId id in btr)
            {
                Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                if (ent is Solid3d)
                {
                    solid = (Solid3d)ent;
                    break;
                }
            }
            objects.Push(solid);
            if (solid == null)
            {
                throw new Exception("Can't load timber");
            }

            // Length is the solid's maximum Z, not its Z extent, so the timber is expected to
            // start at the block origin and run along block Z. For bounds (-30,-60,0)–(30,60,2400)
            // this gives Length 2400, B 60 and H 120.
            Length = solid.Bounds.Value.MaxPoint.Z;
            double Bi = solid.Bounds.Value.MaxPoint.X - solid.Bounds.Value.MinPoint.X;
            B = Bi;
            double Ha = solid.Bounds.Value.MaxPoint.Y - solid.Bounds.Value.MinPoint.Y;
            H = Ha;
            P1 = brf.Position;
            // An entity normal has unit length, so P2 lies exactly Length from P1 along the
            // extrusion direction.
            P2 = P1 + brf.Normal.MultiplyBy(Length);
            Plane pn = new(brf.Position, brf.Normal);
            // The plane is rotated by the block rotation about the normal through P1. Its point at
            // parameter (-1, 0) then gives Up, a vector lying in that rotated plane.
            pn.TransformBy(Matrix3d.Rotation(brf.Rotation, brf.Normal, P1));
            Up = P1.GetVectorTo(pn.EvaluatePoint(new Point2d(-1, 0)));
            // The 2D vector uses Up's Y as its x and Up's Z as its y, which is a projection onto
            // the world YZ plane.
            Vector2d v = new(Up.Y, Up.Z);
            pn.Dispose();
            Direction = brf.Normal;
            // GetAngleTo returns an unsigned angle in [0, π], so a negative second component is
            // mirrored to 2π minus that angle. For v = (0, -1) it returns π/2, and Rotangle
            // becomes 3π/2. The four branches reduce to a test on the sign of v.Y.
            if (v.X >= 0.0 && v.Y >= 0.0)
            {
                Rotangle = Vector2d.XAxis.GetAngleTo(v);
            }
            else if (v.X < 0.0 && v.Y >= 0.0)
            {
                Rotangle = Vector2d.XAxis.GetAngleTo(v);
            }
            else if (v.X < 0.0 && v.Y < 0.0)
            {
                Rotangle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(v);
            }
            else if (v.X >= 0.0 && v.Y < 0.0)
            {
                Rotangle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(v);
            }
            // The branches already yield values in [0, 2π]; these loops only bound anything
            // outside that range.
            while (Rotangle < 0.0)
            {
                Rotangle += Math.PI * 2.0;
            }
            while (Rotangle > Math.PI * 2.0)
            {
                Rotangle -= Math.PI * 2.0;
            }
            // Projects Direction onto the world XY plane and takes its heading from world X, using
            // the same mirroring as above. For Direction (0, -1, 0), o is (0, -1) and Angle
            // becomes 3π/2.
            Vector2d o = Direction.Convert2d(new Plane(new Point3d(0.0, 0.0, 0.0), new Vector3d(0.0, 0.0, 1.0)));
            if (o.X >= 0.0 && o.Y >= 0.0)
            {
                Angle = Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X < 0.0 && o.Y >= 0.0)
            {
                Angle = Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X < 0.0 && o.Y < 0.0)
            {
                Angle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X >= 0.0 && o.Y < 0.0)
            {
                Angle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(o);
            }
            // A full turn, as judged by CompareTools.IsBiggerOrSame, is reduced so that Angle
            // stays below 2π.
            while (CompareTools.IsBiggerOrSame(Angle, Math.PI * 2.0))
            {
                Angle -= Math.PI * 2.0;
            }
            Holes = new List<THole>();
            // VOLUME
            Volume = solid.MassProperties.Volume / 1000.0 / 1000.0 / 1000.0;
            // Plates get a face area of H × Length divided by 1000 twice, while Volume divides by
            // 1000 three times. For H 1200 and Length 2400 this gives 2.88. Netto and Brutto
            // receive the same value; TIMBER3D leaves both unchanged.
            if (ObjTyp == "PLATE3D")
            {
                AreaBrutto = H * Length / 1000.0 / 1000.0;
                AreaNetto = H * Length / 1000.0 / 1000.0;
            }
        }
        /// <summary>
        /// Every property set on the solid must have a name containing both TEKWOODS and TIMBER; a
        /// single other set makes loading throw. Recognized properties are copied by uppercased
        /// name and the rest are ignored.
        /// </summary>
        private void LoadSolidTimberData(Transaction tr, Stack<IDisposable> objects)
        {
            Solid3d brf = tr.GetObject(TimberId, OpenMode.ForRead) as Solid3d;

            ObjectIdCollection ids = PropertyDataServices.GetPropertySets(brf);
            foreach (ObjectId id in ids)
            {
                PropertySet ps = tr.GetObject(id, OpenMode.ForRead) as PropertySet;
                string name = ps.PropertySetDefinitionName.ToUpper();
                if (name.Contains("TEKWOODS"))
                {
                    if (name.Contains("TIMBER"))
                    {
                        PropertySetDefinition psd = tr.GetObject(ps.PropertySetDefinition, OpenMode.ForRead) as PropertySetDefinition;
                        PropertyDefinitionCollection def = psd.Definitions;
                        foreach (PropertyDefinition pd in def)
                        {
                            int PropId = ps.PropertyNameToId(pd.Name);
                            PropertyValueUnitPair val = ps.GetValueAndUnitAt(PropId);
                            switch (pd.Name.ToUpper())
                            {
                                // ART_NR and ART both write Art_nr, so whichever comes later in
                                // definition order wins.
                                case "ART_NR":
                                    Art_nr = (string)val.Value;
                                    break;
                                case "ART":
                                    Art_nr = (string)val.Value;
                                    break;
                                case "CODE":
                                    Code = (string)val.Value;
                                    break;
                                case "ARTIKELNUMMER_ERP":
                                    ArtNrERP = (string)val.Value;
                                    break;
                                case "NOTES":
                                    Notes = (string)val.Value;
                                    break;
                                case "LAYER":
                                    Lay = (string)val.Value;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Can't load timber");
                    }
                }
                else
                {
                    throw new Exception("Can't load timber");
                }
            }
            Hnd = brf.Handle.ToString();
            // Pushed so LoadTimberData's finally block disposes it.
            objects.Push(brf);
            // For plain solids Length is the world X extent and B the Z extent, so orientation is
            // assumed axis aligned.
            Length = brf.Bounds.Value.MaxPoint.X - brf.Bounds.Value.MinPoint.X;
            B = brf.Bounds.Value.MaxPoint.Z - brf.Bounds.Value.MinPoint.Z;
            H = brf.Bounds.Value.MaxPoint.Y - brf.Bounds.Value.MinPoint.Y;
            while (Rotangle < 0.0)
            {
                Rotangle += Math.PI * 2.0;
            }
            while (Rotangle > Math.PI * 2.0)
            {
                Rotangle -= Math.PI * 2.0;
            }
            Vector2d o = Direction.Convert2d(new Plane(new Point3d(0.0, 0.0, 0.0), new Vector3d(0.0, 0.0, 1.0)));
            if (o.X >= 0.0 && o.Y >= 0.0)
            {
                Angle = Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X < 0.0 && o.Y >= 0.0)
            {
                Angle = Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X < 0.0 && o.Y < 0.0)
            {
                Angle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(o);
            }
            else if (o.X >= 0.0 && o.Y < 0.0)
            {
                Angle = 2.0 * Math.PI - Vector2d.XAxis.GetAngleTo(o);
            }
            while (CompareTools.IsBiggerOrSame(Angle, Math.PI * 2.0))
            {
                Angle -= Math.PI * 2.0;
            }
            // Marks the instance as solid-sourced with its own ObjTyp, distinct from TIMBER3D and
            // PLATE3D. P1, P2, Up and Volume are not set here.
            Holes = new List<THole>();
            Is3dSolidTimber = true;
            ObjTyp = "3DSOLIDTIMBER";
        }
        /// <summary>
        /// Returns true when any Solid3d in the block definition IsNull. The definition is opened
        /// read-only, so unlike the block loader nothing is erased. Any exception, such as a
        /// non-block id or missing XData, is swallowed, and the result stays false unless a null
        /// solid was already found.
        /// </summary>
        private static bool ContaisNULLSolids(ObjectId timberID)
        {
            bool hasNullSolid = false;
            using (Transaction tr = GlobalTools.NewTrans())
            {
                try
                {
                    BlockReference brf = tr.GetObject(timberID, OpenMode.ForRead) as BlockReference;

                    BlockTableRecord btr = tr.GetObject(brf.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    if (brf.XData == null)
                    {
                        throw new Exception("Can't load timber");
                    }

                    foreach (ObjectId id in btr)
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                        if (ent is Solid3d)
                        {
                            Solid3d sol = (Solid3d)ent;
                            if (sol.IsNull)
                                hasNullSolid = true;
                        }
                    }
                }
                catch { }
            }
            return hasNullSolid;
        }
    }
}
