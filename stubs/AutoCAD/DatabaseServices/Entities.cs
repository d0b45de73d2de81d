// Stand-in for the CAD host's Autodesk.AutoCAD.DatabaseServices API (the host cannot be had
// here): entities (lines, polylines, block references) held in memory, with real geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class Entity : DBObject
    {
        /// <summary>
        /// Unlike the host, setting the layer checks neither that the entity is open for write nor
        /// that the layer exists in the layer table; the colour and visibility setters skip the
        /// write check too.
        /// </summary>
        public string Layer { get; set; } = "0";
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
        public ObjectId BlockId { get { return OwnerId; } }
        public bool Visible { get; set; } = true;

        public ObjectId LayerId
        {
            get { return ((LayerTable)Database.LayerTableId.Object)[Layer]; }
        }

        /// <summary>The points whose box the extents are.</summary>
        internal abstract IEnumerable<Point3d> ExtentPoints();

        public Extents3d GeometricExtents
        {
            get
            {
                Extents3d? e = Extents3d.Of(ExtentPoints());
                if (e == null) throw new Runtime.Exception(ErrorStatus.InvalidInput);
                return e.Value;
            }
        }

        public override Extents3d? Bounds { get { return Extents3d.Of(ExtentPoints()); } }

        public abstract void TransformBy(Matrix3d transform);

        public Entity GetTransformedCopy(Matrix3d transform)
        {
            var copy = (Entity)Clone();
            copy.TransformBy(transform);
            return copy;
        }

        public virtual void Explode(DBObjectCollection entitySet)
        {
            throw new Runtime.Exception(ErrorStatus.InvalidInput);
        }

        /// <summary>The current layer and colour of the working database.</summary>
        public void SetDatabaseDefaults()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            // Only layer and colour are set, whereas the host also sets linetype, linetype scale,
            // lineweight and other defaults.
            Layer = ((SymbolTableRecord)db.Clayer.Object).Name;
            Color = db.Cecolor;
        }
    }

    public abstract class Curve : Entity
    {
        public abstract Point3d StartPoint { get; set; }
        public abstract Point3d EndPoint { get; set; }
    }

    public class Line : Curve
    {
        private Point3d start, end;

        public Line() { }
        public Line(Point3d start, Point3d end) { this.start = start; this.end = end; }

        /// <summary>
        /// These setters skip the open-for-write check that the host's make.
        /// </summary>
        public override Point3d StartPoint { get { return start; } set { start = value; } }
        public override Point3d EndPoint { get { return end; } set { end = value; } }
        public double Length { get { return start.DistanceTo(end); } }
        public Vector3d Delta { get { return end - start; } }

        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { start, end }; }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            start = start.TransformBy(transform);
            end = end.TransformBy(transform);
        }
    }

    /// <summary>A light polyline: 2D vertices in the plane of its normal at its elevation; bulges are kept but drawn as straight segments.</summary>
    public class Polyline : Curve
    {
        private List<Point2d> vertices = new List<Point2d>();
        private List<double> bulges = new List<double>();
        private Vector3d normal = Vector3d.ZAxis;

        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public int NumberOfVertices { get { return vertices.Count; } }

        public Vector3d Normal
        {
            get { return normal; }
            set { normal = value.GetNormal(); }
        }

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            // The start and end widths are dropped, whereas the host keeps them per vertex;
            // nothing here checks that the polyline is open for write.
            vertices.Insert(index, pt);
            bulges.Insert(index, bulge);
        }

        public void RemoveVertexAt(int index)
        {
            vertices.RemoveAt(index);
            bulges.RemoveAt(index);
        }

        public Point2d GetPoint2dAt(int index) { return vertices[index]; }

        public double GetBulgeAt(int index) { return bulges[index]; }

        public Point3d GetPoint3dAt(int index)
        {
            return new Point3d(vertices[index].X, vertices[index].Y, Elevation).TransformBy(Matrix3d.PlaneToWorld(normal));
        }

        public override Point3d StartPoint { get { return GetPoint3dAt(0); } set { throw new NotSupportedException(); } }
        public override Point3d EndPoint { get { return GetPoint3dAt(vertices.Count - 1); } set { throw new NotSupportedException(); } }

        /// <summary>The area that the closed outline encloses.</summary>
        public double Area
        {
            get
            {
                // Bulges are ignored, so an arc segment counts as straight, whereas the host
                // includes the arcs in the area.
                double s = 0;
                for (int i = 0; i < vertices.Count; i++)
                {
                    Point2d a = vertices[i], b = vertices[(i + 1) % vertices.Count];
                    s += a.X * b.Y - b.X * a.Y;
                }
                return Math.Abs(s) / 2;
            }
        }

        internal List<Point3d> Points3d()
        {
            return Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt).ToList();
        }

        internal override IEnumerable<Point3d> ExtentPoints() { return Points3d(); }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            List<Point3d> pts = Points3d().Select(p => p.TransformBy(transform)).ToList();
            bool mirrored = transform.Determinant < 0;
            normal = normal.TransformBy(transform).GetNormal();
            Matrix3d toPlane = Matrix3d.PlaneToWorld(normal).Inverse();
            vertices = pts.Select(p => { Point3d q = p.TransformBy(toPlane); return new Point2d(q.X, q.Y); }).ToList();
            if (pts.Count > 0) Elevation = pts[0].TransformBy(toPlane).Z;
            if (mirrored) bulges = bulges.Select(b => -b).ToList();
        }

        /// <summary>One line a segment, the closing one too when the polyline is closed.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            // Bulged segments come out as lines too, where the host gives arcs.
            List<Point3d> pts = Points3d();
            int n = Closed ? pts.Count : pts.Count - 1;
            for (int i = 0; i < n; i++)
                entitySet.Add(new Line(pts[i], pts[(i + 1) % pts.Count]) { Layer = Layer, Color = Color });
        }
    }

    /// <summary>
    /// An instance of a block: its transform is kept whole, and position, normal, rotation and
    /// scale are read from it (a mirrored transform gives a negative X scale).
    /// </summary>
    public class BlockReference : Entity
    {
        private Matrix3d transform;

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            transform = Matrix3d.Displacement(position - Point3d.Origin);
            BlockTableRecord = blockTableRecord;
            AttributeCollection = new AttributeCollection(this);
        }

        private ObjectId blockTableRecord;

        public ObjectId BlockTableRecord
        {
            get { return blockTableRecord; }
            set { AssertWriteEnabled(); blockTableRecord = value; }
        }
        public string Name { get { return ((BlockTableRecord)BlockTableRecord.Object).Name; } }

        public AttributeCollection AttributeCollection { get; }

        public Matrix3d BlockTransform
        {
            get { return transform; }
            set { AssertWriteEnabled(); transform = value; }
        }

        /// <summary>The transform from the block's coordinates to the world's.</summary>
        public Matrix3d CompoundObjectTransform { get { return transform; } }

        private void Decompose(out Point3d position, out Vector3d normal, out double rotation, out Scale3d scale)
        {
            Vector3d x = transform.Column(0), y = transform.Column(1), z = transform.Column(2);
            position = Point3d.Origin + transform.Column(3);
            normal = z.GetNormal();
            double sx = transform.Determinant < 0 ? -x.Length : x.Length;
            Vector3d xdir = x / sx;
            Vector3d ax = normal.GetPerpendicularVector(), ay = normal.CrossProduct(ax);
            rotation = Math.Atan2(xdir.DotProduct(ay), xdir.DotProduct(ax));
            if (rotation < 0) rotation += 2 * Math.PI;
            scale = new Scale3d(sx, y.Length, z.Length);
        }

        private void Compose(Point3d position, Vector3d normal, double rotation, Scale3d scale)
        {
            AssertWriteEnabled();
            transform = Matrix3d.Displacement(position - Point3d.Origin) * Matrix3d.PlaneToWorld(normal)
                * Matrix3d.Rotation(rotation, Vector3d.ZAxis, Point3d.Origin) * scale.GetMatrix();
        }

        public Point3d Position
        {
            get { Decompose(out Point3d p, out _, out _, out _); return p; }
            set { Decompose(out _, out Vector3d n, out double r, out Scale3d s); Compose(value, n, r, s); }
        }

        public Vector3d Normal
        {
            get { Decompose(out _, out Vector3d n, out _, out _); return n; }
            set { Decompose(out Point3d p, out _, out double r, out Scale3d s); Compose(p, value.GetNormal(), r, s); }
        }

        public double Rotation
        {
            get { Decompose(out _, out _, out double r, out _); return r; }
            set { Decompose(out Point3d p, out Vector3d n, out _, out Scale3d s); Compose(p, n, value, s); }
        }

        public Scale3d ScaleFactors
        {
            get { Decompose(out _, out _, out _, out Scale3d s); return s; }
            set { Decompose(out Point3d p, out Vector3d n, out double r, out _); Compose(p, n, r, value); }
        }

        public override void TransformBy(Matrix3d m)
        {
            AssertWriteEnabled();
            transform = m * transform;
        }

        private IEnumerable<Entity> Contents()
        {
            foreach (ObjectId id in (BlockTableRecord)BlockTableRecord.Object)
                yield return (Entity)id.Object;
        }

        internal override IEnumerable<Point3d> ExtentPoints()
        {
            return Contents().SelectMany(e => e.ExtentPoints()).Select(p => p.TransformBy(transform));
        }

        /// <summary>Copies of the block's entities, placed as this reference shows them.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (Entity e in Contents())
            {
                Entity copy = e.GetTransformedCopy(transform);
                if (copy.Layer == "0") copy.Layer = Layer;
                entitySet.Add(copy);
            }
        }
    }

    /// <summary>The attributes of a block reference, each in the drawing under the reference.</summary>
    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference owner;
        private readonly List<ObjectId> ids = new List<ObjectId>();

        internal AttributeCollection(BlockReference owner) { this.owner = owner; }

        public int Count { get { return ids.Count; } }

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            owner.AssertWriteEnabled();
            ObjectId id = owner.Database.Register(attribute);
            attribute.OwnerId = owner.ObjectId;
            ids.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() { return ids.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A block attribute's tag and text, at its position.</summary>
    public class AttributeReference : Entity
    {
        private string textString = "";

        public string Tag { get; set; } = "";
        public Point3d Position { get; set; }

        public string TextString
        {
            get { return textString; }
            set { AssertWriteEnabled(); textString = value; }
        }

        internal override IEnumerable<Point3d> ExtentPoints() { yield return Position; }

        /// <summary>
        /// Unlike the other transforms here, this skips the open-for-write check the host makes.
        /// </summary>
        public override void TransformBy(Matrix3d transform) { Position = Position.TransformBy(transform); }
    }

    /// <summary>A linear dimension between two points, measured along its rotation, its line through the dimension line point.</summary>
    public class RotatedDimension : Entity
    {
        private double rotation;
        private Point3d xLine1Point, xLine2Point, dimLinePoint;

        public double Rotation { get { return rotation; } set { AssertWriteEnabled(); rotation = value; } }
        public Point3d XLine1Point { get { return xLine1Point; } set { AssertWriteEnabled(); xLine1Point = value; } }
        public Point3d XLine2Point { get { return xLine2Point; } set { AssertWriteEnabled(); xLine2Point = value; } }
        public Point3d DimLinePoint { get { return dimLinePoint; } set { AssertWriteEnabled(); dimLinePoint = value; } }

        internal override IEnumerable<Point3d> ExtentPoints() { return new[] { xLine1Point, xLine2Point, dimLinePoint }; }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            xLine1Point = xLine1Point.TransformBy(transform);
            xLine2Point = xLine2Point.TransformBy(transform);
            dimLinePoint = dimLinePoint.TransformBy(transform);
        }
    }
}
