/*
 * Builds an axis-aligned rectangle in the current UCS from a set of WCS corner points and tests
 * whether points lie inside it. Each corner is transformed from WCS to UCS, and only its X and Y
 * widen the bounds, so Z is ignored. IsInside transforms its point the same way before comparing.
 */
using Autodesk.AutoCAD.Geometry;
using FendaTix.AutoCAD.Tools;

namespace FENDATIX.WoodTimber
{
    internal class SelectionWindow
    {
        /// <summary>
        /// Starting at the extreme values means an empty window leaves min above max, so IsInside
        /// then returns false for every point.
        /// </summary>
        private Point2d min = new Point2d(double.MaxValue, double.MaxValue);

        private Point2d max = new Point2d(double.MinValue, double.MinValue);

        public Point2d MIN => min;

        public Point2d MAX => max;

        public SelectionWindow(Point3dCollection window)
        {
            foreach (Point3d item in window)
            {
                Point3d point3d = FendaTix.AutoCAD.Tools.GlobalTools.Trans3DPoint(item, FendaTix.AutoCAD.Tools.GlobalTools.UCSTypes.WCS, FendaTix.AutoCAD.Tools.GlobalTools.UCSTypes.UCS);
                if (point3d.X < min.X)
                {
                    min = new Point2d(point3d.X, min.Y);
                }

                if (point3d.Y < min.Y)
                {
                    min = new Point2d(min.X, point3d.Y);
                }

                if (point3d.X > max.X)
                {
                    max = new Point2d(point3d.X, max.Y);
                }

                if (point3d.Y > max.Y)
                {
                    max = new Point2d(max.X, point3d.Y);
                }
            }
        }

        public bool IsInside(Point3d pt)
        {
            Point3d point3d = FendaTix.AutoCAD.Tools.GlobalTools.Trans3DPoint(pt, FendaTix.AutoCAD.Tools.GlobalTools.UCSTypes.WCS, FendaTix.AutoCAD.Tools.GlobalTools.UCSTypes.UCS);
            double x = point3d.X;
            double y = point3d.Y;
            // The bounds are inclusive with the 0.01 default tolerance, so a point up to 0.01
            // outside an edge still counts as inside.
            return CompareTools.IsBiggerOrSame(x, min.X) && CompareTools.IsSmallerOrSame(x, max.X) && CompareTools.IsBiggerOrSame(y, min.Y) && CompareTools.IsSmallerOrSame(y, max.Y);
        }

        /// <summary>
        /// The 2D point is taken as a WCS point at Z 0 and goes through the same transform.
        /// </summary>
        public bool IsInside(Point2d pt)
        {
            return IsInside(new Point3d(pt.X, pt.Y, 0.0));
        }
    }
}
