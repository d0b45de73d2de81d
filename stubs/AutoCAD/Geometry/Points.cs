// Stand-in for the CAD host's geometry library (the host cannot be had here): points, vectors
// and scale factors with real arithmetic.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }

        public static Point2d Origin { get { return new Point2d(0, 0); } }

        public double X { get; }
        public double Y { get; }

        public double GetDistanceTo(Point2d p) { return (p - this).Length; }
        public Vector2d GetVectorTo(Point2d p) { return p - this; }
        public Vector2d GetAsVector() { return new Vector2d(X, Y); }
        public Point2d Add(Vector2d v) { return this + v; }

        public Point2d RotateBy(double angle, Point2d center)
        {
            double c = Math.Cos(angle), s = Math.Sin(angle), dx = X - center.X, dy = Y - center.Y;
            return new Point2d(center.X + c * dx - s * dy, center.Y + s * dx + c * dy);
        }

        /// <summary>The reflection in the line.</summary>
        public Point2d Mirror(Line2d line)
        {
            Vector2d d = line.Direction;
            Vector2d r = this - line.StartPoint;
            Point2d foot = line.StartPoint + d.MultiplyBy(r.DotProduct(d));
            return foot + (foot - this);
        }

        public bool IsEqualTo(Point2d p) { return IsEqualTo(p, Tolerance.Global); }
        public bool IsEqualTo(Point2d p, Tolerance tol) { return GetDistanceTo(p) <= tol.EqualPoint; }

        public static Vector2d operator -(Point2d a, Point2d b) { return new Vector2d(a.X - b.X, a.Y - b.Y); }
        public static Point2d operator +(Point2d a, Vector2d v) { return new Point2d(a.X + v.X, a.Y + v.Y); }
        public static Point2d operator -(Point2d a, Vector2d v) { return new Point2d(a.X - v.X, a.Y - v.Y); }
        public static bool operator ==(Point2d a, Point2d b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point2d a, Point2d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point2d p && p == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31); }

        public double[] ToArray() { return new[] { X, Y }; }
        public override string ToString() { return "(" + X + "," + Y + ")"; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz[2]) { }

        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d m)
        {
            double[] r = m.Apply(X, Y, Z, 1);
            return new Point3d(r[0], r[1], r[2]);
        }

        public double DistanceTo(Point3d p) { return (p - this).Length; }
        public Vector3d GetVectorTo(Point3d p) { return p - this; }
        public Vector3d GetAsVector() { return new Vector3d(X, Y, Z); }
        public Point3d Add(Vector3d v) { return this + v; }
        public Point3d Subtract(Vector3d v) { return this - v; }
        public Point3d MultiplyBy(double s) { return new Point3d(X * s, Y * s, Z * s); }
        public Point3d RotateBy(double angle, Vector3d axis, Point3d center) { return TransformBy(Matrix3d.Rotation(angle, axis, center)); }
        public Point3d Project(Plane plane, Vector3d direction) { return plane.Project(this, direction); }
        public Point3d OrthoProject(Plane plane) { return plane.ClosestPointTo(this); }

        /// <summary>The point's coordinates in the plane's own axes.</summary>
        public Point2d Convert2d(PlanarEntity plane) { return plane.ToPlane(this); }

        public bool IsEqualTo(Point3d p) { return IsEqualTo(p, Tolerance.Global); }
        public bool IsEqualTo(Point3d p, Tolerance tol) { return DistanceTo(p) <= tol.EqualPoint; }

        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator +(Point3d a, Vector3d v) { return new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z); }
        public static Point3d operator -(Point3d a, Vector3d v) { return new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z); }
        public static Point3d operator *(Matrix3d m, Point3d p) { return p.TransformBy(m); }
        public static bool operator ==(Point3d a, Point3d b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point3d p && p == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17); }

        public double[] ToArray() { return new[] { X, Y, Z }; }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }

        public static Vector2d XAxis { get { return new Vector2d(1, 0); } }
        public static Vector2d YAxis { get { return new Vector2d(0, 1); } }

        public double X { get; }
        public double Y { get; }
        public double Length { get { return Math.Sqrt(X * X + Y * Y); } }

        /// <summary>The angle from the X axis, counter-clockwise, from 0 to 2 pi.</summary>
        public double Angle
        {
            get
            {
                double a = Math.Atan2(Y, X);
                return a < 0 ? a + 2 * Math.PI : a;
            }
        }

        /// <summary>The angle between the two, from 0 to pi (0 when one of them has no length).</summary>
        public double GetAngleTo(Vector2d v)
        {
            return Math.Atan2(Math.Abs(X * v.Y - Y * v.X), X * v.X + Y * v.Y);
        }

        public Vector2d GetNormal() { double l = Length; return new Vector2d(X / l, Y / l); }
        public Vector2d GetPerpendicularVector() { return new Vector2d(-Y, X); }
        public Vector2d Negate() { return new Vector2d(-X, -Y); }
        public Vector2d MultiplyBy(double s) { return new Vector2d(X * s, Y * s); }
        public Vector2d RotateBy(double angle) { Point2d p = new Point2d(X, Y).RotateBy(angle, Point2d.Origin); return new Vector2d(p.X, p.Y); }
        public double DotProduct(Vector2d v) { return X * v.X + Y * v.Y; }
        public bool IsParallelTo(Vector2d v) { return IsParallelTo(v, Tolerance.Global); }
        public bool IsParallelTo(Vector2d v, Tolerance tol) { return Math.Abs(X * v.Y - Y * v.X) <= tol.EqualVector * Length * v.Length; }
        public bool IsCodirectionalTo(Vector2d v) { return IsParallelTo(v) && DotProduct(v) > 0; }
        public bool IsPerpendicularTo(Vector2d v) { return Math.Abs(DotProduct(v)) <= Tolerance.Global.EqualVector * Length * v.Length; }

        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.X + b.X, a.Y + b.Y); }
        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.X - b.X, a.Y - b.Y); }
        public static Vector2d operator -(Vector2d v) { return v.Negate(); }
        public static Vector2d operator *(double s, Vector2d v) { return v.MultiplyBy(s); }
        public static Vector2d operator *(Vector2d v, double s) { return v.MultiplyBy(s); }

        public override string ToString() { return "(" + X + "," + Y + ")"; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }
        public bool IsZeroLength() { return Length <= Tolerance.Global.EqualPoint; }

        public Vector3d GetNormal() { double l = Length; return new Vector3d(X / l, Y / l, Z / l); }
        public Vector3d CrossProduct(Vector3d v) { return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
        public double DotProduct(Vector3d v) { return X * v.X + Y * v.Y + Z * v.Z; }
        public Vector3d Negate() { return new Vector3d(-X, -Y, -Z); }
        public Vector3d MultiplyBy(double s) { return new Vector3d(X * s, Y * s, Z * s); }
        public Vector3d DivideBy(double s) { return new Vector3d(X / s, Y / s, Z / s); }
        public Vector3d Add(Vector3d v) { return this + v; }
        public Vector3d Subtract(Vector3d v) { return this - v; }

        public Vector3d TransformBy(Matrix3d m)
        {
            double[] r = m.Apply(X, Y, Z, 0);
            return new Vector3d(r[0], r[1], r[2]);
        }

        public Vector3d RotateBy(double angle, Vector3d axis) { return TransformBy(Matrix3d.Rotation(angle, axis, Point3d.Origin)); }

        /// <summary>The vector perpendicular to this one by the arbitrary axis rule.</summary>
        public Vector3d GetPerpendicularVector()
        {
            Vector3d n = GetNormal();
            return (Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64) ? YAxis.CrossProduct(n).GetNormal() : ZAxis.CrossProduct(n).GetNormal();
        }

        /// <summary>The angle between the two, from 0 to pi (0 when one of them has no length).</summary>
        public double GetAngleTo(Vector3d v)
        {
            return Math.Atan2(CrossProduct(v).Length, DotProduct(v));
        }

        /// <summary>The angle from this to v, counter-clockwise about reference, from 0 to 2 pi.</summary>
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double a = GetAngleTo(v);
            if (CrossProduct(v).DotProduct(reference) < 0) a = 2 * Math.PI - a;
            return a >= 2 * Math.PI ? 0 : a;
        }

        /// <summary>The angle of the vector, projected on the plane, from the plane's X axis.</summary>
        public double AngleOnPlane(PlanarEntity plane)
        {
            Vector2d v = Convert2d(plane);
            return v.Angle;
        }

        /// <summary>The vector in the plane's own axes (its part along the normal dropped).</summary>
        public Vector2d Convert2d(PlanarEntity plane)
        {
            plane.GetAxes(out Vector3d u, out Vector3d w);
            return new Vector2d(DotProduct(u), DotProduct(w));
        }

        public bool IsParallelTo(Vector3d v) { return IsParallelTo(v, Tolerance.Global); }
        public bool IsParallelTo(Vector3d v, Tolerance tol) { return CrossProduct(v).Length <= tol.EqualVector * Length * v.Length; }
        public bool IsCodirectionalTo(Vector3d v) { return IsCodirectionalTo(v, Tolerance.Global); }
        public bool IsCodirectionalTo(Vector3d v, Tolerance tol) { return IsParallelTo(v, tol) && DotProduct(v) > 0; }
        public bool IsPerpendicularTo(Vector3d v) { return IsPerpendicularTo(v, Tolerance.Global); }
        public bool IsPerpendicularTo(Vector3d v, Tolerance tol) { return Math.Abs(DotProduct(v)) <= tol.EqualVector * Length * v.Length; }
        public bool IsEqualTo(Vector3d v) { return IsEqualTo(v, Tolerance.Global); }
        public bool IsEqualTo(Vector3d v, Tolerance tol) { return (this - v).Length <= tol.EqualVector; }

        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3d operator -(Vector3d v) { return v.Negate(); }
        public static Vector3d operator *(double s, Vector3d v) { return v.MultiplyBy(s); }
        public static Vector3d operator *(Vector3d v, double s) { return v.MultiplyBy(s); }
        public static Vector3d operator /(Vector3d v, double s) { return v.DivideBy(s); }
        public static Vector3d operator *(Matrix3d m, Vector3d v) { return v.TransformBy(m); }
        public static bool operator ==(Vector3d a, Vector3d b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3d a, Vector3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector3d v && v == this; }
        public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 17); }

        public double[] ToArray() { return new[] { X, Y, Z }; }
        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public struct Scale3d
    {
        public Scale3d(double factor) : this(factor, factor, factor) { }
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Matrix3d GetMatrix() { return Matrix3d.Scaling(this); }

        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }

    public struct Tolerance
    {
        public Tolerance(double equalVector, double equalPoint) { EqualVector = equalVector; EqualPoint = equalPoint; }

        public static Tolerance Global { get; set; } = new Tolerance(1e-12, 1e-10);

        public double EqualVector { get; }
        public double EqualPoint { get; }
    }
}
