/*
 * Checks doubles and 2D or 3D points for equality within a tolerance. Each overload without a
 * tolerance argument forwards to its counterpart using the shared precision field.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using System;
    using Autodesk.AutoCAD.Geometry;

    public static class PointsTools
    {
        /// <summary>
        /// Public, static and writable, so changing it changes every default-tolerance check here
        /// and in callers such as PrecisionContains and IgnoreLinePoints.
        /// </summary>
        public static double precision = 0.00001;

        #region Double

        public static bool IsSameValue(double v1, double v2)
        {
            return IsSameValue(v1, v2, precision);
        }

        public static bool IsSameValue(double v1, double v2, double _precision)
        {
            // The test is strictly less than, so a difference exactly equal to the tolerance
            // counts as different.
            if (Math.Abs(v1 - v2) < _precision)
            {
                return true;
            }
            return false;
        }

        #endregion Double

        #region Point3d

        public static bool IsSamePoint(Point3d p1, Point3d p2)
        {
            return IsSamePoint(p1, p2, precision);
        }

        public static bool IsSamePoint(Point3d p1, Point3d p2, double _tolerance)
        {
            // Uses Euclidean distance, so the tolerance is a radius rather than a per-axis limit:
            // (0,0,0) and (0.000008,0.000008,0) are about 0.0000113 apart and do not match.
            if (p1.DistanceTo(p2) < _tolerance)
            {
                return true;
            }
            return false;
        }

        #endregion Point3d

        #region Point2d

        public static bool IsSamePoint(Point2d p1, Point2d p2)
        {
            return IsSamePoint(p1, p2, precision);
        }

        public static bool IsSamePoint(Point2d p1, Point2d p2, double _tolerance)
        {
            if (p1.GetDistanceTo(p2) < _tolerance)
            {
                return true;
            }
            return false;
        }

        #endregion Point2d
    }
}
