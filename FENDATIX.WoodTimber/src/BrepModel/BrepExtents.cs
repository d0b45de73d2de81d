/*
 * Holds the minimum and maximum corners of a 3D bounding block and of a 2D XY bounding block. All
 * four are read in the constructor, and private setters keep them fixed afterwards.
 */
using System.Diagnostics.CodeAnalysis;
using FENDATIX.WoodTimber.Core.Graphics;
using Autodesk.AutoCAD.Geometry;

namespace FENDATIX.WoodTimber.BrepModel
{
    public class BrepExtents
    {
        public BrepExtents(BoundBlock3d bb, BoundBlock2d bb2d)
        {
            MinPoint = bb.GetMinimumPoint();
            MaxPoint = bb.GetMaximumPoint();
            MaxPointXY = bb2d.GetMaximumPoint();
            MinPointXY = bb2d.GetMinimumPoint();
        }
        public Point3d MaxPoint { get; private set; }
        public Point3d MinPoint { get; private set; }
        public Point2d MaxPointXY { get; private set; }
        public Point2d MinPointXY { get; private set; }
    }
}
