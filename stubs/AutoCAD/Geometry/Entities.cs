// Stand-in for the CAD host's geometry library (the host cannot be had here): curves, planes,
// bounding blocks and point collections with real arithmetic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.Geometry
{
    public abstract class Entity3d : IDisposable
    {
        public virtual object Clone() { return MemberwiseClone(); }

        /// <summary>
        /// Dispose does nothing in this stub. In the host, geometry objects wrap native objects
        /// that Dispose frees.
        /// </summary>
        public void Dispose() { }

        public abstract Entity3d TransformBy(Matrix3d m);
    }

    public abstract class Curve3d : Entity3d
    {
        public abstract Point3d StartPoint { get; }
        public abstract Point3d EndPoint { get; }
        /// <summary>
        /// These are always true in this stub, for Line3d as well. In the host, an unbounded line
        /// reports no start or end point.
        /// </summary>
        public bool HasStartPoint { get { return true; } }
        public bool HasEndPoint { get { return true; } }
    }

    public abstract class LinearEntity3d : Curve3d
    {
        protected Point3d p1, p2;

        public override Point3d StartPoint { get { return p1; } }
        public override Point3d EndPoint { get { return p2; } }
        public Point3d PointOnLine { get { return p1; } }
        public Vector3d Direction { get { return (p2 - p1).GetNormal(); } }

        public override Entity3d TransformBy(Matrix3d m)
        {
            p1 = p1.TransformBy(m);
            p2 = p2.TransformBy(m);
            return this;
        }

        /// <summary>The foot of the point on the line through the two points.</summary>
        internal Point3d Foot(Point3d p)
        {
            Vector3d d = Direction;
            return p1 + d.MultiplyBy((p - p1).DotProduct(d));
        }

        protected virtual bool Bounded { get { return false; } }

        private double ParamOf(Point3d p) { Vector3d v = p2 - p1; return (p - p1).DotProduct(v) / v.DotProduct(v); }

        public bool IsOn(Point3d p) { return IsOn(p, Tolerance.Global); }

        public bool IsOn(Point3d p, Tolerance tol)
        {
            double t = ParamOf(p), e = tol.EqualPoint / (p2 - p1).Length;
            return Foot(p).DistanceTo(p) <= tol.EqualPoint && (!Bounded || (t >= -e && t <= 1 + e));
        }

        public bool IsParallelTo(LinearEntity3d line) { return IsParallelTo(line, Tolerance.Global); }
        public bool IsParallelTo(LinearEntity3d line, Tolerance tol) { return Direction.IsParallelTo(line.Direction, tol); }
        public bool IsPerpendicularTo(LinearEntity3d line) { return IsPerpendicularTo(line, Tolerance.Global); }
        public bool IsPerpendicularTo(LinearEntity3d line, Tolerance tol) { return Direction.IsPerpendicularTo(line.Direction, tol); }

        /// <summary>True when both lie on one infinite line.</summary>
        public bool IsColinearTo(LinearEntity3d line) { return IsColinearTo(line, Tolerance.Global); }

        public bool IsColinearTo(LinearEntity3d line, Tolerance tol)
        {
            return IsParallelTo(line, tol) && Foot(line.p1).DistanceTo(line.p1) <= tol.EqualPoint;
        }

        public Point3d[] IntersectWith(LinearEntity3d line) { return IntersectWith(line, Tolerance.Global); }

        /// <summary>Where the line meets the plane, within its bounds; null when it does not.</summary>
        public Point3d[] IntersectWith(PlanarEntity plane)
        {
            if (plane.IsParallelTo(this)) return null;
            Point3d q = plane.Project(p1, p2 - p1);
            return IsOn(q) ? new[] { q } : null;
        }

        /// <summary>True when the line lies in the plane.</summary>
        public bool IsOn(PlanarEntity plane) { return plane.IsOn(p1) && plane.IsOn(p2); }

        public bool IsPerpendicularTo(PlanarEntity plane, Tolerance tol) { return Direction.IsParallelTo(plane.Normal, tol); }

        /// <summary>The common point of two lines in space, when they meet within both.</summary>
        public Point3d[] IntersectWith(LinearEntity3d line, Tolerance tol)
        {
            Vector3d d1 = p2 - p1, d2 = line.p2 - line.p1, r = p1 - line.p1;
            double a = d1.DotProduct(d1), b = d1.DotProduct(d2), c = d2.DotProduct(d2), d = d1.DotProduct(r), e = d2.DotProduct(r);
            double den = a * c - b * b;
            if (Math.Abs(den) <= 1e-12 * a * c) return null;
            double s = (b * e - c * d) / den, t = (a * e - b * d) / den;
            Point3d q1 = p1 + d1.MultiplyBy(s), q2 = line.p1 + d2.MultiplyBy(t);
            if (q1.DistanceTo(q2) > tol.EqualPoint || !IsOn(q1, tol) || !line.IsOn(q2, tol)) return null;
            return new[] { q1 };
        }
    }

    public class Line3d : LinearEntity3d
    {
        public Line3d(Point3d point, Vector3d direction) { p1 = point; p2 = point + direction; }
        public Line3d(Point3d a, Point3d b) { p1 = a; p2 = b; }
    }

    public class LineSegment3d : LinearEntity3d
    {
        public LineSegment3d() { }
        public LineSegment3d(Point3d start, Point3d end) { p1 = start; p2 = end; }

        protected override bool Bounded { get { return true; } }

        public Point3d MidPoint { get { return p1 + (p2 - p1).MultiplyBy(0.5); } }
        public double Length { get { return p1.DistanceTo(p2); } }
    }

    public class CircularArc3d : Curve3d
    {
        public CircularArc3d(Point3d center, Vector3d normal, Vector3d referenceVector, double radius, double startAngle, double endAngle)
        {
            Center = center; Normal = normal.GetNormal(); ReferenceVector = referenceVector.GetNormal();
            Radius = radius; StartAngle = startAngle; EndAngle = endAngle;
        }

        public Point3d Center { get; private set; }
        public Vector3d Normal { get; private set; }
        public Vector3d ReferenceVector { get; private set; }
        public double Radius { get; private set; }
        public double StartAngle { get; }
        public double EndAngle { get; }

        private Point3d At(double a) { return Center + ReferenceVector.RotateBy(a, Normal).MultiplyBy(Radius); }
        public override Point3d StartPoint { get { return At(StartAngle); } }
        public override Point3d EndPoint { get { return At(EndAngle); } }

        /// <summary>The block of the whole circle, along the reference vector and its perpendicular.</summary>
        public BoundBlock3d BoundBlock
        {
            get
            {
                Vector3d u = ReferenceVector.MultiplyBy(2 * Radius), v = Normal.CrossProduct(ReferenceVector).MultiplyBy(2 * Radius);
                return new BoundBlock3d(Center - u.MultiplyBy(0.5) - v.MultiplyBy(0.5), u, v, new Vector3d());
            }
        }

        public override Entity3d TransformBy(Matrix3d m)
        {
            Point3d c = Center.TransformBy(m);
            Vector3d r = ReferenceVector.MultiplyBy(Radius).TransformBy(m);
            Normal = Normal.TransformBy(m).GetNormal();
            Center = c; Radius = r.Length; ReferenceVector = r.GetNormal();
            return this;
        }
    }

    public abstract class Surface : Entity3d
    {
    }

    public abstract class PlanarEntity : Surface
    {
        protected Point3d origin;
        protected Vector3d uAxis, vAxis;

        public Point3d PointOnPlane { get { return origin; } }
        public Vector3d Normal { get { return uAxis.CrossProduct(vAxis).GetNormal(); } }

        internal void GetAxes(out Vector3d u, out Vector3d v) { u = uAxis; v = vAxis; }

        internal void Set(Point3d o, Vector3d normal)
        {
            origin = o;
            uAxis = normal.GetPerpendicularVector();
            vAxis = normal.GetNormal().CrossProduct(uAxis);
        }

        internal void Set(Point3d o, Vector3d u, Vector3d v)
        {
            Vector3d n = u.CrossProduct(v).GetNormal();
            origin = o;
            uAxis = u.GetNormal();
            vAxis = n.CrossProduct(uAxis);
        }

        internal Point2d ToPlane(Point3d p)
        {
            Vector3d d = p - origin;
            return new Point2d(d.DotProduct(uAxis), d.DotProduct(vAxis));
        }

        public Point3d EvaluatePoint(Point2d p) { return origin + uAxis.MultiplyBy(p.X) + vAxis.MultiplyBy(p.Y); }

        public double GetSignedDistanceTo(Point3d p) { return (p - origin).DotProduct(Normal); }
        public double DistanceTo(Point3d p) { return Math.Abs(GetSignedDistanceTo(p)); }
        public Point3d ClosestPointTo(Point3d p) { return p - Normal.MultiplyBy(GetSignedDistanceTo(p)); }

        public bool IsOn(Point3d p) { return IsOn(p, Tolerance.Global); }
        public bool IsOn(Point3d p, Tolerance tol) { return DistanceTo(p) <= tol.EqualPoint; }

        public bool IsParallelTo(PlanarEntity plane) { return Normal.IsParallelTo(plane.Normal); }
        public bool IsParallelTo(LinearEntity3d line) { return Normal.IsPerpendicularTo(line.Direction); }

        /// <summary>Where the line along direction through the point meets the plane.</summary>
        internal Point3d Project(Point3d p, Vector3d direction)
        {
            double d = direction.DotProduct(Normal);
            return p - direction.MultiplyBy(GetSignedDistanceTo(p) / d);
        }

        /// <summary>
        /// The nearest points of the plane and of the line through the segment: where the line
        /// crosses the plane both are that point.
        /// </summary>
        public Point3d[] ClosestPointToLinearEntity(LinearEntity3d line)
        {
            if (IsParallelTo(line)) return new[] { ClosestPointTo(line.PointOnLine), line.PointOnLine };
            Point3d p = Project(line.PointOnLine, line.Direction);
            return new[] { p, p };
        }

        /// <summary>The normal goes with the transform as a vector, a mirroring one too.</summary>
        public override Entity3d TransformBy(Matrix3d m)
        {
            Vector3d n = Normal.TransformBy(m).GetNormal();
            Vector3d u = uAxis.TransformBy(m).GetNormal();
            origin = origin.TransformBy(m);
            uAxis = u;
            vAxis = n.CrossProduct(u);
            return this;
        }
    }

    public class Plane : PlanarEntity
    {
        public Plane() { Set(Point3d.Origin, Vector3d.ZAxis); }

        public Plane(Point3d origin, Vector3d normal) { Set(origin, normal); }

        public Plane(Point3d origin, Vector3d uAxis, Vector3d vAxis) { Set(origin, uAxis, vAxis); }

        /// <summary>The plane through three points, the middle one its origin.</summary>
        public Plane(Point3d pointU, Point3d origin, Point3d pointV) { Set(origin, pointU - origin, pointV - origin); }
    }

    /// <summary>A cylinder surface about an axis, as a curved face of a solid has it.</summary>
    public class Cylinder : Surface
    {
        public Cylinder(double radius, Point3d origin, Vector3d axisOfSymmetry)
        {
            Radius = radius; Origin = origin; AxisOfSymmetry = axisOfSymmetry.GetNormal();
        }

        public double Radius { get; private set; }
        public Point3d Origin { get; private set; }
        public Vector3d AxisOfSymmetry { get; private set; }

        public override Entity3d TransformBy(Matrix3d m)
        {
            Vector3d r = AxisOfSymmetry.GetPerpendicularVector().MultiplyBy(Radius).TransformBy(m);
            Origin = Origin.TransformBy(m); AxisOfSymmetry = AxisOfSymmetry.TransformBy(m).GetNormal(); Radius = r.Length;
            return this;
        }
    }

    /// <summary>A curve of a solid's edge, holding the plain curve it is.</summary>
    public class ExternalCurve3d : Curve3d
    {
        internal ExternalCurve3d(Curve3d native) { NativeCurve = native; }

        public Curve3d NativeCurve { get; }
        public bool IsLineSegment { get { return NativeCurve is LineSegment3d; } }
        public bool IsCircularArc { get { return NativeCurve is CircularArc3d; } }
        public override Point3d StartPoint { get { return NativeCurve.StartPoint; } }
        public override Point3d EndPoint { get { return NativeCurve.EndPoint; } }

        public override Entity3d TransformBy(Matrix3d m) { NativeCurve.TransformBy(m); return this; }
    }

    public class CurveBoundaryData
    {
        private readonly Entity3d[] curves;

        internal CurveBoundaryData(Entity3d[] curves) { this.curves = curves; }

        public Entity3d[] GetCurve3ds() { return curves; }
    }

    public class CurveBoundary : IDisposable
    {
        internal CurveBoundary(Entity3d[] curves) { Contour = new CurveBoundaryData(curves); }

        public CurveBoundaryData Contour { get; }

        public void Dispose() { }
    }

    /// <summary>A face's surface: its base surface, bounded by loops of edge curves.</summary>
    public class ExternalBoundedSurface : Surface
    {
        private readonly List<Curve3d[]> loops;

        internal ExternalBoundedSurface(Surface baseSurface, List<Curve3d[]> loops)
        {
            BaseSurface = baseSurface;
            this.loops = loops;
        }

        public Surface BaseSurface { get; }

        public CurveBoundary[] GetContours()
        {
            return loops.Select(l => new CurveBoundary(l.Select(c => (Entity3d)new ExternalCurve3d(c)).ToArray())).ToArray();
        }

        public override Entity3d TransformBy(Matrix3d m) { throw new NotSupportedException(); }
    }

    /// <summary>A box: a base point and three edge vectors; Extend grows it along the world axes.</summary>
    public class BoundBlock3d : Entity3d
    {
        private Point3d basePoint;
        private Vector3d d1, d2, d3;

        public BoundBlock3d(Point3d basePoint, Vector3d direction1, Vector3d direction2, Vector3d direction3)
        {
            this.basePoint = basePoint; d1 = direction1; d2 = direction2; d3 = direction3;
        }

        public Point3d BasePoint { get { return basePoint; } }
        public Vector3d Direction1 { get { return d1; } }
        public Vector3d Direction2 { get { return d2; } }
        public Vector3d Direction3 { get { return d3; } }

        private IEnumerable<Point3d> Corners()
        {
            for (int i = 0; i < 8; i++)
                yield return basePoint + ((i & 1) != 0 ? d1 : new Vector3d()) + ((i & 2) != 0 ? d2 : new Vector3d()) + ((i & 4) != 0 ? d3 : new Vector3d());
        }

        public Point3d GetMinimumPoint() { var c = Corners().ToList(); return new Point3d(c.Min(p => p.X), c.Min(p => p.Y), c.Min(p => p.Z)); }
        public Point3d GetMaximumPoint() { var c = Corners().ToList(); return new Point3d(c.Max(p => p.X), c.Max(p => p.Y), c.Max(p => p.Z)); }

        public BoundBlock3d Extend(Point3d p)
        {
            Point3d min = GetMinimumPoint(), max = GetMaximumPoint();
            min = new Point3d(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y), Math.Min(min.Z, p.Z));
            max = new Point3d(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y), Math.Max(max.Z, p.Z));
            basePoint = min;
            d1 = new Vector3d(max.X - min.X, 0, 0); d2 = new Vector3d(0, max.Y - min.Y, 0); d3 = new Vector3d(0, 0, max.Z - min.Z);
            return this;
        }

        public override Entity3d TransformBy(Matrix3d m)
        {
            Point3d b = basePoint.TransformBy(m);
            d1 = d1.TransformBy(m); d2 = d2.TransformBy(m); d3 = d3.TransformBy(m); basePoint = b;
            return this;
        }
    }

    public class BoundBlock2d : IDisposable
    {
        private Point2d min, max;

        public BoundBlock2d(Point2d basePoint, Vector2d direction1, Vector2d direction2)
        {
            Point2d a = basePoint, b = basePoint + direction1, c = basePoint + direction2, d = basePoint + direction1 + direction2;
            min = new Point2d(Math.Min(Math.Min(a.X, b.X), Math.Min(c.X, d.X)), Math.Min(Math.Min(a.Y, b.Y), Math.Min(c.Y, d.Y)));
            max = new Point2d(Math.Max(Math.Max(a.X, b.X), Math.Max(c.X, d.X)), Math.Max(Math.Max(a.Y, b.Y), Math.Max(c.Y, d.Y)));
        }

        public Point2d GetMinimumPoint() { return min; }
        public Point2d GetMaximumPoint() { return max; }

        public BoundBlock2d Extend(Point2d p)
        {
            min = new Point2d(Math.Min(min.X, p.X), Math.Min(min.Y, p.Y));
            max = new Point2d(Math.Max(max.X, p.X), Math.Max(max.Y, p.Y));
            return this;
        }

        public void Dispose() { }
    }

    public abstract class Curve2d : IDisposable
    {
        /// <summary>
        /// Dispose does nothing in this stub. The host frees the wrapped native curve here.
        /// </summary>
        public void Dispose() { }
    }

    public abstract class LinearEntity2d : Curve2d
    {
        protected Point2d p1, p2;

        protected virtual bool Bounded { get { return false; } }

        public Point2d StartPoint { get { return p1; } }
        public Point2d EndPoint { get { return p2; } }
        public Vector2d Direction { get { return (p2 - p1).GetNormal(); } }

        private double Param(Point2d p) { Vector2d v = p2 - p1; return (p - p1).DotProduct(v) / v.DotProduct(v); }

        public bool IsOn(Point2d p) { return IsOn(p, Tolerance.Global); }

        public bool IsOn(Point2d p, Tolerance tol)
        {
            Vector2d v = p2 - p1;
            double t = Param(p), e = tol.EqualPoint / v.Length;
            Point2d foot = p1 + v.MultiplyBy(t);
            return foot.GetDistanceTo(p) <= tol.EqualPoint && (!Bounded || (t >= -e && t <= 1 + e));
        }

        public double GetDistanceTo(Point2d p)
        {
            Vector2d v = p2 - p1;
            double t = (p - p1).DotProduct(v) / v.DotProduct(v);
            if (Bounded) t = Math.Max(0, Math.Min(1, t));
            return (p1 + v.MultiplyBy(t)).GetDistanceTo(p);
        }

        public Point2d[] IntersectWith(LinearEntity2d line) { return IntersectWith(line, Tolerance.Global); }

        public Point2d[] IntersectWith(LinearEntity2d line, Tolerance tol)
        {
            Vector2d d1 = p2 - p1, d2 = line.p2 - line.p1;
            double den = d1.X * d2.Y - d1.Y * d2.X;
            if (Math.Abs(den) <= 1e-12 * d1.Length * d2.Length) return null;
            Vector2d r = line.p1 - p1;
            double s = (r.X * d2.Y - r.Y * d2.X) / den;
            Point2d q = p1 + d1.MultiplyBy(s);
            if (!IsOn(q, tol) || !line.IsOn(q, tol)) return null;
            return new[] { q };
        }
    }

    public class Line2d : LinearEntity2d
    {
        public Line2d(Point2d a, Point2d b) { p1 = a; p2 = b; }
        public Line2d(Point2d point, Vector2d direction) { p1 = point; p2 = point + direction; }
    }

    public class LineSegment2d : LinearEntity2d
    {
        public LineSegment2d(Point2d start, Point2d end) { p1 = start; p2 = end; }

        protected override bool Bounded { get { return true; } }

        public double Length { get { return p1.GetDistanceTo(p2); } }
        public Point2d MidPoint { get { return p1 + (p2 - p1).MultiplyBy(0.5); } }
    }

    /// <summary>A closed or open chain of straight segments through the points.</summary>
    public class PolylineCurve2d : Curve2d
    {
        private readonly Point2d[] points;

        public PolylineCurve2d(Point2dCollection points) { this.points = points.ToArray(); }

        public double StartParameter { get { return 0; } }
        public double EndParameter { get { return points.Length - 1; } }

        /// <summary>The area that the chain between the two parameters and its chord close.</summary>
        public double GetArea(double startParam, double endParam, Tolerance tol)
        {
            // This stub rounds both parameters to the nearest vertex index, so part of a segment
            // is either dropped or counted whole. For example, 0.4 and 2.6 become 0 and 3. The
            // host measures the area from the exact parameters.
            int a = (int)Math.Round(startParam), b = (int)Math.Round(endParam);
            double s = 0;
            for (int i = a; i < b; i++) s += points[i].X * points[i + 1].Y - points[i + 1].X * points[i].Y;
            s += points[b].X * points[a].Y - points[a].X * points[b].Y;
            return Math.Abs(s) / 2;
        }
    }

    public class Point2dCollectionEnumerator : IEnumerator<Point2d>
    {
        private readonly List<Point2d> items;
        private int i = -1;

        internal Point2dCollectionEnumerator(List<Point2d> items) { this.items = items; }

        public Point2d Current { get { return items[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < items.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public class Point2dCollection : IList<Point2d>, IDisposable
    {
        private readonly List<Point2d> items = new List<Point2d>();

        public Point2dCollection() { }
        public Point2dCollection(Point2d[] points) { items.AddRange(points); }

        public Point2d this[int index] { get { return items[index]; } set { items[index] = value; } }
        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }

        public int Add(Point2d p) { items.Add(p); return items.Count - 1; }
        void ICollection<Point2d>.Add(Point2d p) { items.Add(p); }
        public void Insert(int index, Point2d p) { items.Insert(index, p); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public bool Remove(Point2d p) { return items.Remove(p); }
        public void Clear() { items.Clear(); }
        public bool Contains(Point2d p) { return items.Contains(p); }
        public int IndexOf(Point2d p) { return items.IndexOf(p); }
        public void CopyTo(Point2d[] array, int index) { items.CopyTo(array, index); }
        public Point2d[] ToArray() { return items.ToArray(); }
        public Point2dCollectionEnumerator GetEnumerator() { return new Point2dCollectionEnumerator(items); }
        IEnumerator<Point2d> IEnumerable<Point2d>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }

    public class Point3dCollection : IList<Point3d>, IDisposable
    {
        private readonly List<Point3d> items = new List<Point3d>();

        public Point3dCollection() { }
        public Point3dCollection(Point3d[] points) { items.AddRange(points); }

        public Point3d this[int index] { get { return items[index]; } set { items[index] = value; } }
        public int Count { get { return items.Count; } }
        public bool IsReadOnly { get { return false; } }

        public int Add(Point3d p) { items.Add(p); return items.Count - 1; }
        void ICollection<Point3d>.Add(Point3d p) { items.Add(p); }
        public void Insert(int index, Point3d p) { items.Insert(index, p); }
        public void RemoveAt(int index) { items.RemoveAt(index); }
        public bool Remove(Point3d p) { return items.Remove(p); }
        public void Clear() { items.Clear(); }
        public bool Contains(Point3d p) { return items.Contains(p); }
        public int IndexOf(Point3d p) { return items.IndexOf(p); }
        public void CopyTo(Point3d[] array, int index) { items.CopyTo(array, index); }
        public IEnumerator<Point3d> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public void Dispose() { }
    }
}
