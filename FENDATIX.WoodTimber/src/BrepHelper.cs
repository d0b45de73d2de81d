/*
 * Derives extents and flat outlines from a stored set of 3D points: the min and max corners of
 * their axis-aligned box, and a closed polyline of the points expressed in a plane's 2D
 * coordinates. That polyline comes either in stored order or rounded, de-duplicated and reordered.
 * The static pair walks the faces of a boundary representation, reading each face's surface and
 * the first external curve of its contours, and disposes each face and surface once read. All
 * instance methods read Points at call time, so replacing or editing the collection changes later
 * results.
 */
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.WoodTimber.Tools;
using System.Collections.Generic;

namespace FENDATIX.WoodTimber
{
    /// <summary>
    /// A helper class of the Brep that returns values for the brep smartly
    /// </summary>
    public class BrepHelper
    {
        /// <summary>
        /// Constructor initializes point collection of the brep
        /// </summary>
        public BrepHelper(Point3dCollection points)
        {
            Points = points;
        }

        public Point3dCollection Points { get; set; }

        /// <summary>
        /// computes the min point of the Brep points
        /// </summary>
        public Point3d GetMinPoint()
        {
            // Starting at MaxValue lets the first point win each axis; with an empty Points the
            // result is (MaxValue, MaxValue, MaxValue). Each axis is tracked separately, so the
            // result is a box corner and not necessarily one of the points: (0,5,1) and (3,2,4)
            // give (0,2,1).
            double x = double.MaxValue;
            double y = double.MaxValue;
            double z = double.MaxValue;
            foreach (Point3d point in Points)
            {
                if (point.X < x)
                {
                    x = point.X;
                }
                if (point.Y < y)
                {
                    y = point.Y;
                }
                if (point.Z < z)
                {
                    z = point.Z;
                }
            }
            return new Point3d(x, y, z);
        }

        /// <summary>
        /// computes the max point of the Brep points
        /// </summary>
        public Point3d GetMaxPoint()
        {
            // Mirrors GetMinPoint: the same two points give (3,5,4), and an empty Points gives
            // MinValue on every axis.
            double x = double.MinValue;
            double y = double.MinValue;
            double z = double.MinValue;
            foreach (Point3d point in Points)
            {
                if (point.X > x)
                {
                    x = point.X;
                }
                if (point.Y > y)
                {
                    y = point.Y;
                }
                if (point.Z > z)
                {
                    z = point.Z;
                }
            }
            return new Point3d(x, y, z);
        }

        /// <summary>
        /// Constructs a polyline of the brep projected on the plane
        /// </summary>
        public Polyline GetPolylineProjectedOn(Plane plane)
        {
            Polyline polyline = new Polyline();
            foreach (Point3d item in Points)
            {
                // Convert2d gives coordinates in the plane's own 2D system, so the out-of-plane
                // component is dropped; vertices follow the collection order and repeated points
                // stay as repeated vertices.
                Point2d vertex = item.Convert2d(plane);
                polyline.AddVertexAt(polyline.NumberOfVertices, vertex, 0.0, 0.0, 0.0);
            }
            polyline.Closed = true;
            return polyline;
        }

        public Polyline GetPolylineProjectedOnV2(Plane plane)
        {
            Polyline polyline = new Polyline();
            List<Point2d> points = new List<Point2d>();
            foreach (Point3d item in Points)
            {
                Point2d p2d = item.Convert2d(plane);
                // Rounding to four decimals before the exact comparison merges near-coincident
                // points: (1.00004, 2) and (0.99996, 2) both become (1, 2), and only the first is
                // kept.
                Point2d ppRounded = new Point2d(System.Math.Round(p2d.X, 4), System.Math.Round(p2d.Y, 4));
                if (!points.Exists(x => x.X == ppRounded.X && x.Y == ppRounded.Y))
                {
                    points.Add(ppRounded);
                }
            }
            WPoint2dCollection finalPoints = new WPoint2dCollection();
            foreach (Point2d p2d in points)
            {
                finalPoints.Add(p2d);
            }
            // The vertices are added in whatever order the collection holds after
            // SetCounterClockwise, not in the order of Points.
            finalPoints.SetCounterClockwise();
            foreach (var p2d in finalPoints)
            {
                polyline.AddVertexAt(polyline.NumberOfVertices, p2d, 0.0, 0.0, 0.0);
            }
            polyline.Closed = true;
            return polyline;
        }

        public static List<ExternalBoundedSurface> GetNextSurfaces(ExternalBoundedSurface baseSurf, BrepFaceCollection faces)
        {
            List<ExternalBoundedSurface> list = new List<ExternalBoundedSurface>();
            GetCurve3D(baseSurf);
            using (BrepFaceEnumerator brepFaceEnumerator = faces.GetEnumerator())
            {
                while (brepFaceEnumerator.MoveNext())
                {
                    Face current = brepFaceEnumerator.Current;
                    _ = current.BoundBlock;
                    // The cast expects every face's surface to be an ExternalBoundedSurface; any
                    // other surface type throws InvalidCastException here.
                    ExternalBoundedSurface externalBoundedSurface = (ExternalBoundedSurface)current.Surface;
                    if (!externalBoundedSurface.Equals(baseSurf))
                    {
                        GetCurve3D(externalBoundedSurface);
                    }
                    // Each face and its surface are disposed right after use, so neither may be
                    // kept past this iteration.
                    current.Dispose();
                    externalBoundedSurface.Dispose();
                }

                return list;
            }
        }

        /// <summary>
        /// Returns the first ExternalCurve3d found across all contours, or null; curves of other
        /// types and fully scanned contours are disposed on the way, while the returned curve is
        /// handed to the caller.
        /// </summary>
        private static ExternalCurve3d GetCurve3D(ExternalBoundedSurface surface)
        {
            foreach (CurveBoundary contour in surface.GetContours())
            {
                CurveBoundaryData contour2 = contour.Contour;
                foreach (Entity3d curve3d in contour2.GetCurve3ds())
                {
                    if (curve3d is ExternalCurve3d)
                    {
                        return (ExternalCurve3d)curve3d;
                    }

                    curve3d.Dispose();
                }

                contour.Dispose();
            }

            return null;
        }
    }
}
