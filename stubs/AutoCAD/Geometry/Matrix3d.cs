// Stand-in for the CAD host's geometry library (the host cannot be had here): a 4x4 affine
// matrix with real arithmetic.
using System;

namespace Autodesk.AutoCAD.Geometry
{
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
