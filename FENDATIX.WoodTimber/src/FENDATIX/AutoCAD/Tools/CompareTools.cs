/*
 * Tolerance-based comparisons for doubles, angles, vectors and points. Every check reduces to
 * IsSameValue, where values count as equal when they differ by no more than a tolerance; the
 * ordered checks then require a strict difference outside that tolerance, or accept equality
 * within it. Overloads without a tolerance use 0.01 for plain values and 2D vectors, and 0.001 for
 * angles, 3D vectors and points. Angle checks first fold both values by at most one full turn
 * toward [0, 2π) and then compare them linearly, with no wrap-around.
 */
using Autodesk.AutoCAD.Geometry;
using System;

namespace FendaTix.AutoCAD.Tools
{
    public static class CompareTools
    {
        private static double precision = 0.01;

        private static double angprec = 0.001;

        public static bool IsSameValue(double v1, double v2)
        {
            return IsSameValue(v1, v2, precision);
        }

        public static bool IsSameValue(double v1, double v2, double prec)
        {
            // The bound is inclusive: 1.000 and 1.005 are equal at 0.01, while 1.000 and 1.02 are
            // not.
            if (Math.Abs(v1 - v2) <= prec)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only this default-precision overload, and those of IsBiggerOrSame and IsSmallerOrSame,
        /// can be called as extension methods. 1.005 is not bigger than 1.0 here, because the gap
        /// lies inside the tolerance.
        /// </summary>
        public static bool IsBigger(this double v1, double v2)
        {
            return v1 > v2 && !IsSameValue(v1, v2, precision);
        }

        public static bool IsBigger(double v1, double v2, double prec)
        {
            return v1 > v2 && !IsSameValue(v1, v2, prec);
        }

        /// <summary>
        /// 0.995 counts as bigger-or-same than 1.0 because it falls inside the tolerance.
        /// </summary>
        public static bool IsBiggerOrSame(this double v1, double v2)
        {
            return v1 > v2 || IsSameValue(v1, v2, precision);
        }

        public static bool IsBiggerOrSame(double v1, double v2, double prec)
        {
            return v1 > v2 || IsSameValue(v1, v2, prec);
        }

        public static bool IsSmaller(double v1, double v2)
        {
            return v1 < v2 && !IsSameValue(v1, v2, precision);
        }

        public static bool IsSmaller(double v1, double v2, double prec)
        {
            return v1 < v2 && !IsSameValue(v1, v2, prec);
        }

        public static bool IsSmallerOrSame(this double v1, double v2)
        {
            return v1 < v2 || IsSameValue(v1, v2, precision);
        }

        public static bool IsSmallerOrSame(double v1, double v2, double prec)
        {
            return v1 < v2 || IsSameValue(v1, v2, prec);
        }

        /// <summary>
        /// At most one turn is added or removed, so 5π comes back as 3π. Because both tests use the
        /// 0.001 tolerance, 2π − 0.0005 becomes −0.0005, and an input of −0.0005 is left as is.
        /// </summary>
        public static void CorrectAngle(ref double v1)
        {
            if (IsBiggerOrSame(v1, 2.0 * Math.PI, angprec))
            {
                v1 -= 2.0 * Math.PI;
            }

            if (IsSmaller(v1, 0.0, angprec))
            {
                v1 += 2.0 * Math.PI;
            }
        }

        private static void CorrectAngles(ref double v1, ref double v2)
        {
            CorrectAngle(ref v1);
            CorrectAngle(ref v2);
        }

        public static bool IsSameAngle(double v1, double v2)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSameValue(v1, v2, angprec);
        }

        public static bool IsSameAngle(double v1, double v2, double prec)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSameValue(v1, v2, prec);
        }

        /// <summary>
        /// The comparison is linear after folding, so 6.2 is bigger than 0.1 even though the two
        /// are close across 0.
        /// </summary>
        public static bool IsBiggerAngle(double v1, double v2)
        {
            CorrectAngles(ref v1, ref v2);
            return IsBigger(v1, v2, angprec);
        }

        public static bool IsBiggerAngle(double v1, double v2, double prec)
        {
            CorrectAngles(ref v1, ref v2);
            return IsBigger(v1, v2, prec);
        }

        public static bool IsBiggerOrSameAngle(double v1, double v2)
        {
            CorrectAngles(ref v1, ref v2);
            return IsBiggerOrSame(v1, v2, angprec);
        }

        public static bool IsBiggerOrSameAngle(double v1, double v2, double prec)
        {
            CorrectAngles(ref v1, ref v2);
            return IsBiggerOrSame(v1, v2, prec);
        }

        public static bool IsSmallerAngle(double v1, double v2)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSmaller(v1, v2, angprec);
        }

        public static bool IsSmallerAngle(double v1, double v2, double prec)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSmaller(v1, v2, prec);
        }

        public static bool IsSmallerOrSameAngle(double v1, double v2)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSmallerOrSame(v1, v2, angprec);
        }

        public static bool IsSmallerOrSameAngle(double v1, double v2, double prec)
        {
            CorrectAngles(ref v1, ref v2);
            return IsSmallerOrSame(v1, v2, prec);
        }

        /// <summary>
        /// Uses the 0.01 value tolerance, while the 3D vector and both point overloads below use
        /// 0.001.
        /// </summary>
        public static bool IsEqualVector(Vector2d v1, Vector2d v2)
        {
            return IsSameValue(v1.X, v2.X) && IsSameValue(v1.Y, v2.Y);
        }

        public static bool IsEqualVector(Vector3d v1, Vector3d v2)
        {
            return IsSameValue(v1.X, v2.X, angprec) && IsSameValue(v1.Y, v2.Y, angprec) && IsSameValue(v1.Z, v2.Z, angprec);
        }

        public static bool IsEqualPoint(Point3d p1, Point3d p2)
        {
            return IsSameValue(p1.X, p2.X, angprec) && IsSameValue(p1.Y, p2.Y, angprec) && IsSameValue(p1.Z, p2.Z, angprec);
        }

        public static bool IsEqualPoint(Point2d p1, Point2d p2)
        {
            return IsSameValue(p1.X, p2.X, angprec) && IsSameValue(p1.Y, p2.Y, angprec);
        }
    }
}
