/*
 * Wraps a B-rep face whose base surface is an AutoCAD Cylinder, copying its axis, radius and
 * origin once at construction.
 */
using System.Diagnostics.CodeAnalysis;
using FENDATIX.WoodTimber.Core.Graphics;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.Geometry;

namespace FENDATIX.WoodTimber.BrepModel
{
    public class BrepCylinder : BrepSurface
    {
        public Vector3d Axis { get; }
        public double Radius { get; }
        public Point3d Origin { get; }


        public BrepCylinder(ExternalBoundedSurface surface) : base(surface)
        {
            IsCylinder = true;
            // The cast throws InvalidCastException for a non-cylindrical base surface, so only
            // cylindrical faces may be passed in.
            var cyl = (Cylinder)surface.BaseSurface;
            this.Axis = cyl.AxisOfSymmetry;
            this.Radius = cyl.Radius;
            this.Origin = cyl.Origin;
        }
    }
}
