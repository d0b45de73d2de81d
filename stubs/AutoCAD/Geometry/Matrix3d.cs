// Stand-in for the CAD host's geometry library (the host cannot be had here): a 4x4 affine
// matrix with real arithmetic.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin; Xaxis = xAxis; Yaxis = yAxis; Zaxis = xAxis.CrossProduct(yAxis);
        }

        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }
    }

    public struct Matrix3d
    {
        private readonly double[] m; // row-major 4x4; null is the identity

        private Matrix3d(double[] values) { m = values; }

        public static Matrix3d Identity { get { return new Matrix3d(null); } }

        private double this[int r, int c] { get { return m == null ? (r == c ? 1 : 0) : m[r * 4 + c]; } }

        internal double[] Apply(double x, double y, double z, double w)
        {
            double[] v = { x, y, z, w }, r = new double[4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    r[i] += this[i, j] * v[j];
            return r;
        }

        private static Matrix3d FromColumns(Vector3d x, Vector3d y, Vector3d z, Vector3d t)
        {
            return new Matrix3d(new double[] { x.X, y.X, z.X, t.X, x.Y, y.Y, z.Y, t.Y, x.Z, y.Z, z.Z, t.Z, 0, 0, 0, 1 });
        }

        public static Matrix3d Displacement(Vector3d v)
        {
            return FromColumns(Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, v);
        }

        /// <summary>Rotation by angle (radians, right hand) about the axis through center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            Vector3d a = axis.GetNormal();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var r = new Matrix3d(new double[] {
                t * a.X * a.X + c, t * a.X * a.Y - s * a.Z, t * a.X * a.Z + s * a.Y, 0,
                t * a.X * a.Y + s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z - s * a.X, 0,
                t * a.X * a.Z - s * a.Y, t * a.Y * a.Z + s * a.X, t * a.Z * a.Z + c, 0,
                0, 0, 0, 1 });
            Vector3d p = center - Point3d.Origin;
            return Displacement(p) * r * Displacement(-p);
        }

        /// <summary>
        /// From the coordinates of the plane through the origin with this normal to world
        /// coordinates; the plane's X axis follows the arbitrary axis rule.
        /// </summary>
        public static Matrix3d PlaneToWorld(Vector3d normal)
        {
            Vector3d z = normal.GetNormal();
            Vector3d x = (Math.Abs(z.X) < 1.0 / 64 && Math.Abs(z.Y) < 1.0 / 64)
                ? Vector3d.YAxis.CrossProduct(z).GetNormal()
                : Vector3d.ZAxis.CrossProduct(z).GetNormal();
            return FromColumns(x, z.CrossProduct(x), z, new Vector3d(0, 0, 0));
        }

        /// <summary>The transform that takes the first coordinate system onto the second.</summary>
        public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
            Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis)
        {
            Matrix3d from = FromColumns(fromXAxis, fromYAxis, fromZAxis, fromOrigin - Point3d.Origin);
            Matrix3d to = FromColumns(toXAxis, toYAxis, toZAxis, toOrigin - Point3d.Origin);
            return to * from.Inverse();
        }

        /// <summary>The reflection in a plane.</summary>
        public static Matrix3d Mirroring(Plane plane)
        {
            Vector3d n = plane.Normal;
            Vector3d o = plane.PointOnPlane - Point3d.Origin;
            double d = 2 * n.DotProduct(o);
            return new Matrix3d(new double[] {
                1 - 2 * n.X * n.X, -2 * n.X * n.Y, -2 * n.X * n.Z, d * n.X,
                -2 * n.Y * n.X, 1 - 2 * n.Y * n.Y, -2 * n.Y * n.Z, d * n.Y,
                -2 * n.Z * n.X, -2 * n.Z * n.Y, 1 - 2 * n.Z * n.Z, d * n.Z,
                0, 0, 0, 1 });
        }

        internal static Matrix3d Scaling(Scale3d s)
        {
            return new Matrix3d(new double[] { s.X, 0, 0, 0, 0, s.Y, 0, 0, 0, 0, s.Z, 0, 0, 0, 0, 1 });
        }

        public double Determinant
        {
            get
            {
                Vector3d x = Column(0), y = Column(1), z = Column(2);
                return x.DotProduct(y.CrossProduct(z));
            }
        }

        internal Vector3d Column(int c) { return new Vector3d(this[0, c], this[1, c], this[2, c]); }

        internal static Matrix3d FromAxes(Vector3d x, Vector3d y, Vector3d z, Point3d origin)
        {
            return FromColumns(x, y, z, origin - Point3d.Origin);
        }

        public CoordinateSystem3d CoordinateSystem3d
        {
            get { return new CoordinateSystem3d(Point3d.Origin + Column(3), Column(0), Column(1)); }
        }

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            var r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i * 4 + j] += a[i, k] * b[k, j];
            return new Matrix3d(r);
        }

        /// <summary>Gauss-Jordan inversion with partial pivoting.</summary>
        public Matrix3d Inverse()
        {
            var a = new double[4, 8];
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++) a[i, j] = this[i, j];
                a[i, i + 4] = 1;
            }
            for (int c = 0; c < 4; c++)
            {
                int p = c;
                for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-300) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
                for (int j = 0; j < 8; j++) { double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                double d = a[c, c];
                for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c];
                    for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j];
                }
            }
            var res = new double[16];
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) res[i * 4 + j] = a[i, j + 4];
            return new Matrix3d(res);
        }
    }
}
