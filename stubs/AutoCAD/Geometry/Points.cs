// Stand-in for the CAD host's geometry library (the host cannot be had here): points and
// vectors with real arithmetic.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }

        public double X { get; }
        public double Y { get; }

        public override string ToString() { return "(" + X + "," + Y + ")"; }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }

        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d TransformBy(Matrix3d m)
        {
            double[] r = m.Apply(X, Y, Z, 1);
            return new Point3d(r[0], r[1], r[2]);
        }

        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Point3d operator +(Point3d a, Vector3d v) { return new Point3d(a.X + v.X, a.Y + v.Y, a.Z + v.Z); }
        public static Point3d operator -(Point3d a, Vector3d v) { return new Point3d(a.X - v.X, a.Y - v.Y, a.Z - v.Z); }

        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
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

        public Vector3d GetNormal() { double l = Length; return new Vector3d(X / l, Y / l, Z / l); }
        public Vector3d CrossProduct(Vector3d v) { return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X); }
        public double DotProduct(Vector3d v) { return X * v.X + Y * v.Y + Z * v.Z; }

        public static Vector3d operator -(Vector3d v) { return new Vector3d(-v.X, -v.Y, -v.Z); }
        public static Vector3d operator *(double s, Vector3d v) { return new Vector3d(s * v.X, s * v.Y, s * v.Z); }

        public override string ToString() { return "(" + X + "," + Y + "," + Z + ")"; }
    }
}
