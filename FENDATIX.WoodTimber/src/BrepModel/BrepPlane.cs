/*
 * Wraps one planar face of a timber's boundary model and reads its contours into corner points,
 * straight edges and extents when it is built. Faces that share an edge are linked as neighbours,
 * and those links drive the search for adjacent faces at right angles to this one. SetIndex
 * classifies the face against the parent timber: the direction of the normal in the XY plane picks
 * a reference side, and position checks against the timber's width, height and length flag top and
 * end faces. GetCenter and GetProjection give the box centre of the corners and a 2D outline in a
 * chosen plane.
 */
using Autodesk.AutoCAD.Geometry;
using FendaTix.AutoCAD.Tools;
using FENDATIX.WoodTimber.Tools;
using System;
using System.Collections.Generic;

namespace FENDATIX.WoodTimber.BrepModel
{
    public class BrepPlane : BrepSurface
    {
        /// <summary>
        /// One entry per contour curve, holding its start point, in the order the contours list
        /// them.
        /// </summary>
        public Point3dCollection Vertices { get; }
        /// <summary>
        /// Straight segments from each curve's start point to its end point, so a curved boundary
        /// edge is stored as its chord; the neighbour and perpendicularity tests compare these
        /// segments.
        /// </summary>
        public List<LineSegment3d> Edges { get; }
        public Plane SurfPlane { get; }
        /// <summary>
        /// Starts as the plane's normal but has a setter, so it can later differ from
        /// SurfPlane.Normal.
        /// </summary>
        public Vector3d Normal { get; set; }
        /// <summary>
        /// Faces accepted by AddNextSurface, that is, faces sharing an edge with this one.
        /// </summary>
        public List<BrepSurface> NextSurfaces { get; }
        public BrepExtents Extents { get; set; }
        private static Vector3d axisX = new Vector3d(1.0, 0.0, 0.0);
        private static Vector3d axisY = new Vector3d(0.0, 1.0, 0.0);
        private static Vector3d axisZ = new Vector3d(0.0, 0.0, 1.0);
        private static Vector3d axismY = new Vector3d(0.0, -1.0, 0.0);
        /// <summary>
        /// Plane through the origin with a Z normal; the constructor projects corners onto it to
        /// build the 2D extents.
        /// </summary>
        private static Plane pXY = new Plane(new Point3d(0.0, 0.0, 0.0), axisZ);
        private static Plane pXZ = new Plane(new Point3d(0.0, 0.0, 0.0), axisY);
        private static Plane pYZ = new Plane(new Point3d(0.0, 0.0, 0.0), axisX);
        

        public BrepPlane(ExternalBoundedSurface surface):base(surface)
        {
            this.IsPlane = true;
            // The base surface must be a Plane, since the cast throws InvalidCastException
            // otherwise.
            SurfPlane = (Plane)surface.BaseSurface;
            Normal = SurfPlane.Normal;

            Vertices = new Point3dCollection();
            Edges = new List<LineSegment3d>();
            NextSurfaces = new List<BrepSurface>();

            BoundBlock2d bb2d = null;
            BoundBlock3d bb3d = null;

            foreach (CurveBoundary c in surface.GetContours())
            {
                CurveBoundaryData cbd = c.Contour;

                // Curves that are not ExternalCurve3d add no vertex or edge but are still
                // disposed.
                foreach (Entity3d e in cbd.GetCurve3ds())
                {
                    if (e is ExternalCurve3d)
                    {
                        ExternalCurve3d ec3d = (ExternalCurve3d)e;

                        // The first start point seeds both bound blocks with zero size, and later
                        // points only extend them, so the boxes span exactly the curve start
                        // points.
                        if (bb3d == null)
                        {
                            bb3d = new BoundBlock3d(ec3d.StartPoint, new Vector3d(), new Vector3d(), new Vector3d());
                            bb2d = new BoundBlock2d(ec3d.StartPoint.Convert2d(pXY), new Vector2d(), new Vector2d());
                        }
                        else
                        {
                            bb3d.Extend(ec3d.StartPoint);
                            bb2d.Extend(ec3d.StartPoint.Convert2d(pXY));
                        }

                        Vertices.Add(ec3d.StartPoint);
                        Edges.Add(new LineSegment3d(ec3d.StartPoint, ec3d.EndPoint));
                        // Only Point3d values and newly built segments are kept, so the source
                        // curves and contours can be disposed once they have been read.
                        ec3d.Dispose();
                    }
                    e.Dispose();
                }
                c.Dispose();
            }

            Extents = new BrepExtents(bb3d, bb2d);
            bb3d.Dispose();
            bb2d.Dispose();
        }

        /// <summary>
        /// Keeps bs only when it shares an edge with this face; bs is cast to BrepPlane, so a
        /// surface of any other type throws InvalidCastException.
        /// </summary>
        public override void AddNextSurface(BrepSurface bs)
        {
            if (IsNextSurface(this, (BrepPlane)bs))
                NextSurfaces.Add(bs);
        }

        /// <summary>
        /// Returns true as soon as any edge of bs1 matches any edge of bs2 end to end in either
        /// direction, as judged by PointsTools.IsSamePoint; for example, A→B matches B→A.
        /// </summary>
        private bool IsNextSurface(BrepPlane bs1, BrepPlane bs2)
        {
            foreach (LineSegment3d le in bs1.Edges)
            {
                foreach (LineSegment3d le2 in bs2.Edges)
                {
                    if ((PointsTools.IsSamePoint(le.StartPoint, le2.StartPoint) && PointsTools.IsSamePoint(le.EndPoint, le2.EndPoint))
                        || (PointsTools.IsSamePoint(le.StartPoint, le2.EndPoint) && PointsTools.IsSamePoint(le.EndPoint, le2.StartPoint)))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds to the base list the neighbouring planes that meet this face at a right angle about
        /// their shared edge; nothing is added unless SkipBase is true, and top surfaces and
        /// non-plane neighbours are always left out.
        /// </summary>
        public override List<BrepSurface> GetPerpendicularNextSurfaces(bool SkipBase, bool csOnly = false)
        {
            List<BrepSurface> pSurfaces = base.GetPerpendicularNextSurfaces(SkipBase, csOnly);
            Vector3d intersectEdge = new Vector3d();
            double angle = new double();

            foreach (BrepSurface bs in this.NextSurfaces)
            {
                if (SkipBase && !bs.IsTopSurface && bs.IsPlane)
                {
                    // With csOnly set, only neighbours whose normal has a zero Z component, that
                    // is faces parallel to the Z axis, are kept.
                    if (csOnly && csOnly && !CompareTools.IsSameValue(((BrepPlane)bs).Normal.Z, 0))
                        continue;

                    BrepPlane pl = (BrepPlane)bs;
                    intersectEdge = new Vector3d();

                    // Finds the shared edge again, this time with CompareTools.IsEqualPoint; the
                    // break leaves only the inner loop, so if several edges match, the last match
                    // sets intersectEdge.
                    foreach (LineSegment3d le2 in pl.Edges)
                    {
                        foreach (LineSegment3d le in this.Edges)
                        {
                            if ((CompareTools.IsEqualPoint(le.StartPoint, le2.StartPoint) && CompareTools.IsEqualPoint(le.EndPoint, le2.EndPoint))
                                || (CompareTools.IsEqualPoint(le.StartPoint, le2.EndPoint) && CompareTools.IsEqualPoint(le.EndPoint, le2.StartPoint)))
                            {
                                intersectEdge = le.Direction;
                                angle = (this.Normal.GetAngleTo(intersectEdge, this.Normal)) * 180 / Math.PI;
                                break;
                            }
                        }
                    }

                    // Measuring about the reversed shared edge gives a directed angle, so the way
                    // this face's edge runs matters. Example: normal (1,0,0), neighbour (0,1,0)
                    // and edge (0,0,-1) give reference (0,0,1); the turn from X to Y is 90
                    // degrees, so the neighbour is kept.
                    if (CompareTools.IsSameAngle((this.Normal.GetAngleTo(pl.Normal, -intersectEdge)) * 180 / Math.PI, 90))
                        pSurfaces.Add(bs);
                }
            }

            return pSurfaces;
        }

        /// <summary>
        /// Treats the timber as centred on the Z axis, with width B along X, height H along Y and
        /// length from Z = 0 to Length.
        /// </summary>
        public override void SetIndex(Timber parentTimber)
        {
            base.SetIndex(parentTimber);

            Vector3d xAxis = new Vector3d(1, 0, 0);
            Vector3d zAxis = new Vector3d(0, 0, 1);
            // Angle of the normal's XY projection from +X in degrees (0 to 180), negated below
            // when Y is negative to give a signed heading; for example, normal (0,-1,0) gives 90,
            // then -90, which selects SideTop.
            double angle = (xAxis.GetAngleTo(new Vector3d(this.Normal.X, this.Normal.Y, 0.0))) * 180 / Math.PI;

            if (CompareTools.IsSmaller(Normal.Y, 0.0))
                angle = -1 * angle;

            // The four ranges cover the circle, with ±45 going to TopTop and ±135 to TopBottom;
            // edges are judged with CompareTools tolerances, and if two blocks both match, the
            // later assignment wins.
            if (CompareTools.IsBiggerOrSameAngle(angle, -45.0) && CompareTools.IsSmallerOrSameAngle(angle, 45.0))
            {
                // IsTopSurface is only ever set to true here, never cleared, and only for a normal
                // along the axis whose corners all lie at half the width or height from the
                // centre.
                if (CompareTools.IsEqualVector(Normal, new Vector3d(1.0, 0.0, 0.0)))
                {
                    bool isTopSurface = true;

                    foreach (Point3d p3d in this.Vertices)
                    {
                        if (!CompareTools.IsSameValue(Math.Abs(p3d.X), parentTimber.B / 2))
                        {
                            isTopSurface = false;
                            break;
                        }
                    }

                    if (isTopSurface)
                        IsTopSurface = isTopSurface;
                }
                this.ReferenceSide = BrepSurface.eReferenceSide.TopTop;
            }
            if (CompareTools.IsSmallerOrSameAngle(angle, -135.0) || CompareTools.IsBiggerOrSameAngle(angle, 135.0))
            {
                if (CompareTools.IsEqualVector(Normal, new Vector3d(-1.0, 0.0, 0.0)))
                {
                    bool isTopSurface = true;

                    foreach (Point3d p3d in this.Vertices)
                    {
                        if (!CompareTools.IsSameValue(Math.Abs(p3d.X), parentTimber.B / 2))
                        {
                            isTopSurface = false;
                            break;
                        }
                    }

                    if (isTopSurface)
                        IsTopSurface = isTopSurface;
                }
                this.ReferenceSide = BrepSurface.eReferenceSide.TopBottom;
            }
            if (CompareTools.IsBiggerAngle(angle, -135.0) && CompareTools.IsSmallerAngle(angle, -45.0))
            {
                if (CompareTools.IsEqualVector(Normal, new Vector3d(0.0, -1.0, 0.0)))
                {
                    bool isTopSurface = true;

                    foreach (Point3d p3d in this.Vertices)
                    {
                        if (!CompareTools.IsSameValue(Math.Abs(p3d.Y), parentTimber.H / 2))
                        {
                            isTopSurface = false;
                            break;
                        }
                    }

                    if (isTopSurface)
                        IsTopSurface = isTopSurface;
                }
                this.ReferenceSide = BrepSurface.eReferenceSide.SideTop;
            }
            if (CompareTools.IsBiggerAngle(angle, 45.0) && CompareTools.IsSmallerAngle(angle, 135.0))
            {
                if (CompareTools.IsEqualVector(Normal, new Vector3d(0.0, 1.0, 0.0)))
                {
                    bool isTopSurface = true;

                    foreach (Point3d p3d in this.Vertices)
                    {
                        if (!CompareTools.IsSameValue(Math.Abs(p3d.Y), parentTimber.H / 2))
                        {
                            isTopSurface = false;
                            break;
                        }
                    }

                    if (isTopSurface)
                        IsTopSurface = isTopSurface;
                }
                this.ReferenceSide = BrepSurface.eReferenceSide.SideBottom;
            }

            // A face whose normal lies along ±Z and whose plane sits at Z = 0 or Z = Length is an
            // end of the timber.
            if (Normal.IsParallelTo(zAxis))
            {
                if (CompareTools.IsSameValue(SurfPlane.PointOnPlane.Z, 0) || CompareTools.IsSameValue(SurfPlane.PointOnPlane.Z, parentTimber.Length))
                    IsEndSurface = true;
            }
        }

        /// <summary>
        /// Same heading classification as SetIndex for any vector, but with exact comparisons and
        /// no top or end flags; (1,1,0) gives 45 and falls in TopTop, while (-1,1,0) gives 135 and
        /// falls in TopBottom.
        /// </summary>
        public void SetRefSideByVector(Vector3d nvect)
        {
            Vector3d xAxis = new Vector3d(1, 0, 0);
            double angle = (xAxis.GetAngleTo(new Vector3d(nvect.X, nvect.Y, 0.0))) * 180 / Math.PI;

            if (nvect.Y < 0.0)
                angle = -1 * angle;

            if (angle >= -45.0 && angle <= 45.0)
                this.ReferenceSide = BrepSurface.eReferenceSide.TopTop;
            if (angle <= -135.0 || angle >= 135.0)
                this.ReferenceSide = BrepSurface.eReferenceSide.TopBottom;
            if (angle > -135.0 && angle < -45.0)
                this.ReferenceSide = BrepSurface.eReferenceSide.SideTop;
            if (angle > 45.0 && angle < 135.0)
                this.ReferenceSide = BrepSurface.eReferenceSide.SideBottom;
        }

        /// <summary>
        /// Returns the centre of the corners' axis-aligned bounding box, not their average: corners
        /// (0,0,0), (2,0,0) and (2,4,0) give (1,2,0). At least one vertex is needed, since
        /// Vertices[0] seeds the bounds.
        /// </summary>
        public Point3d GetCenter()
        {
            double minX = Vertices[0].X;
            double maxX = Vertices[0].X;
            double minY = Vertices[0].Y;
            double maxY = Vertices[0].Y;
            double minZ = Vertices[0].Z;
            double maxZ = Vertices[0].Z;

            foreach (Point3d p in this.Vertices)
            {
                if (minX > p.X)
                    minX = p.X;
                if (maxX < p.X)
                    maxX = p.X;
                if (minY > p.Y)
                    minY = p.Y;
                if (maxY < p.Y)
                    maxY = p.Y;
                if (minZ > p.Z)
                    minZ = p.Z;
                if (maxZ < p.Z)
                    maxZ = p.Z;
            }
            
            return new Point3d(minX + (maxX - minX)/2, minY + (maxY - minY) / 2, minZ + (maxZ - minZ) / 2);
        }

        /// <summary>
        /// Expresses each corner in pl's 2D coordinate system and adds it only if PrecisionContains
        /// does not already find it, then runs IgnoreLinePoints and SetCounterClockwise on the
        /// collection before returning it.
        /// </summary>
        public WPoint2dCollection GetProjection(Plane pl)
        {
            WPoint2dCollection ret = new WPoint2dCollection();
            foreach (Point3d p3d in this.Vertices)
            {
                Point2d p = p3d.Convert2d(pl);

                if (!ret.PrecisionContains(p))
                    ret.Add(p);
            }

            ret.IgnoreLinePoints();
            ret.SetCounterClockwise();

            return ret;
        }
    }
}
