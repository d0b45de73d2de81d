/*
 * Takes the boundary representation of a timber member's solid, wraps each planar or cylindrical
 * face in a BrepSurface, links the planar faces to each other, and turns those faces into
 * machining operations. BuildModel(Brep) must run before GenerateNCOperations, because that method
 * reads Surfaces and the normals, indices and neighbour links that building sets up.
 * GenerateNCOperations first pairs side faces into laps through CheckLap. It then turns the
 * remaining vertical planes into hips, other planes into saw cuts and cylinders into drills. Every
 * surface an operation claims has its Operation set, so later passes skip it, and all measures are
 * taken from the parent Timber's B, H and Length, with the member's length running along Z.
 */
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using FendaTix.AutoCAD.Tools;
using FENDATIX.WoodTimber.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using static FendaTix.AutoCAD.Tools.CompareTools;

namespace FENDATIX.WoodTimber.BrepModel
{
    /// <summary>
    /// Holds the wrapped faces in Surfaces and the generated operations in NCOperations. IsBuild
    /// and IsCalcShapes report whether BuildModel(Brep) and CalcShapes have reached their end.
    /// </summary>
    public class BrepModel
    {
        /// <summary>
        /// Kept after building because SetNormals asks it for point containment. Only
        /// BuildModel(Brep) assigns it.
        /// </summary>
        private Autodesk.AutoCAD.BoundaryRepresentation.Brep _brep { get; set; }
        private bool _isbuild = false;
        public bool IsBuild => _isbuild;
        private bool _iscalcshapes = false;
        public bool IsCalcShapes => _iscalcshapes;

        /// <summary>
        /// Each surface's SideIndex equals its position in this list, since the index is taken from
        /// Count just before the surface is added. Only planes and cylinders are kept.
        /// </summary>
        public List<BrepSurface> Surfaces { get; set; }

        private FENDATIX.WoodTimber.Tools.WPoint2dCollection _sideshape;
        private FENDATIX.WoodTimber.Tools.WPoint2dCollection _topshape;
        private Timber parentTimber;

        /// <summary>
        /// Stays null until GenerateNCOperations replaces it with a new list. CheckLap adds to it,
        /// so CheckLap must only run inside that method.
        /// </summary>
        public List<TOperation> NCOperations { get; set; }
        /// <summary>
        /// Creates new instance of BrepModel.
        /// </summary>
        public BrepModel(Timber t)
        {
            // Starts empty; BuildModel(Brep) fills it.
            Surfaces = new List<BrepSurface>();
            // The timber supplies the section shape and the B, H and Length values that IndexSides
            // and GenerateNCOperations measure against.
            parentTimber = t;
        }

        public void BuildModel()
        {
        }

        public void BuildModel(Brep br)
        {
            _brep = br;
            foreach (var face in _brep.Faces)
            {
                BrepSurface brepSurface = null;
                // Every face's surface is cast to ExternalBoundedSurface, so a face whose Surface
                // is of another type makes this cast throw out of BuildModel.
                ExternalBoundedSurface eBSurface = (ExternalBoundedSurface)face.Surface;
                // Dispatches on the runtime type name of the base surface, so only the exact names
                // "Plane" and "Cylinder" are kept. A cone or spline face leaves brepSurface null
                // and is left out of Surfaces.
                switch (eBSurface.BaseSurface.GetType().Name)
                {
                    case "Plane":
                        brepSurface = new BrepPlane(eBSurface);
                        break;

                    case "Cylinder":
                        brepSurface = new BrepCylinder(eBSurface);
                        break;
                }

                if (brepSurface != null)
                {
                    // The first kept face gets 0, the next 1, and so on. The neighbour loop below
                    // uses these numbers to tell two surfaces apart.
                    brepSurface.SideIndex = Surfaces.Count;

                    Surfaces.Add(brepSurface);
                }

                // The face is disposed on every pass, whether or not its surface was kept.
                face.Dispose();
            }

            // Every ordered pair of distinct planar surfaces goes to AddNextSurface, so n planes
            // make n*(n-1) calls; the six planes of a plain box give 30. AddNextSurface decides
            // which pairs become linked. Cylinders take no part.
            foreach (BrepSurface surf1 in Surfaces)
            {
                foreach (BrepSurface surf2 in Surfaces)
                {
                    if (surf1.SideIndex != surf2.SideIndex && surf1.IsPlane && surf2.IsPlane)
                    {
                        surf1.AddNextSurface(surf2);
                    }
                }
            }

            // IndexSides needs parentTimber, SetNormals needs _brep, and CalcShapes runs last. An
            // exception from the first two leaves IsBuild false. CalcShapes catches its own
            // exceptions.
            IndexSides();
            SetNormals();
            CalcShapes();
            this._isbuild = true;
        }

        public void CalcShapes()
        {
            // A projected outline must have a net area above this value to count, so faces seen
            // edge-on in the XZ projection are dropped.
            double tolerance = 0.00001;

            // Every temporary polyline, curve collection and region is pushed here so the finally
            // block can dispose them together.
            Stack<IDisposable> disposables = new Stack<IDisposable>();
            try
            {

                Region shapeRegion = null;
                // Each planar face is projected onto pXZ, the plane with normal Y, and turned into
                // a closed polyline and then a region, and the regions are united into
                // shapeRegion. A face with normal (1,0,0) projects to a segment along Z, has zero
                // area and is skipped.
                foreach (BrepSurface surf in Surfaces)
                {
                    // Stays true until a region has actually been taken. If the first face's
                    // region cannot be built, shapeRegion stays null and the next face tries to
                    // seed it instead.
                    bool newShape = shapeRegion == null ? true : false;
                    if (surf.IsPlane)
                    {
                        WPoint2dCollection projPoints = ((BrepPlane)surf).GetProjection(pXZ);
                        if (projPoints.AreaNetto() > tolerance)
                        {
                            Polyline plCurve = new Polyline();
                            disposables.Push(plCurve);

                            foreach (Point2d p2d in projPoints)
                            {
                                // Each vertex is appended at the current end, so the polyline
                                // keeps the order of the projected points, with zero bulge and
                                // width.
                                plCurve.AddVertexAt(plCurve.NumberOfVertices, p2d, 0, 0, 0);
                            }
                            plCurve.Closed = true;

                            DBObjectCollection dbCurves = new DBObjectCollection();
                            disposables.Push(dbCurves);
                            dbCurves.Add(plCurve);

                            DBObjectCollection dbRegions = null;
                            try
                            {
                                // A failure here is swallowed and leaves dbRegions null. The face
                                // then adds nothing, because reading dbRegions[0] below throws
                                // inside its own try, or the null check skips it.
                                dbRegions = Region.CreateFromCurves(dbCurves);
                                disposables.Push(dbRegions);
                            }
                            catch { }

                            if (newShape)
                            {
                                if (shapeRegion != null)
                                {
                                    shapeRegion.Dispose();
                                }
                                try
                                {
                                    // Only the first region from the collection is used as the
                                    // starting shape.
                                    shapeRegion = (Region)dbRegions[0];
                                }
                                catch { }
                            }
                            else
                            {
                                if (dbRegions != null)
                                {
                                    Region rBool = (Region)dbRegions[0];
                                    disposables.Push(rBool);
                                    try
                                    {
                                        // A failed union is swallowed, so shapeRegion keeps the
                                        // outline it had before this face.
                                        shapeRegion.BooleanOperation(BooleanOperationType.BoolUnite, rBool);
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
                // The final region joins the disposal stack, so it does not outlive this method.
                disposables.Push(shapeRegion);
                if (shapeRegion != null)
                {
                    // Reads the outline points of the united region and strips points that lie on
                    // straight runs.
                    WPoint2dCollection projPoints = WRegion.GetWPoints(shapeRegion);
                    projPoints.IgnoreLinePoints();
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs whether or not a step above threw, disposing the stack from the last object
                // pushed to the first.
                GlobalTools.DisposeDBObjects(disposables);
            }
            // Set after the finally block, so IsCalcShapes becomes true even when an exception was
            // caught above.
            _iscalcshapes = true;
        }

        /// <summary>
        /// This is used to set normals to opposite direction.
        /// </summary>
        private void SetNormals()
        {
            // Probes the point one normal-length out from each plane's centre. If that point lies
            // inside the solid, the normal is negated, which leaves normals pointing away from the
            // material. Example: a face at z=0 with centre (0,0,0) and normal (0,0,1) probes
            // (0,0,1); if the solid lies above z=0 that point is inside and the normal becomes
            // (0,0,-1).
            foreach (BrepSurface surf in Surfaces)
            {
                if (surf.IsPlane)
                {
                    BrepPlane plane = (BrepPlane)surf;
                    Point3d midPoint = plane.GetCenter();
                    Point3d tetraederPoint = midPoint.Add(plane.Normal);
                    PointContainment ptc = PointContainment.Inside;
                    // GetPointContainment hands back a BrepEntity, which the using block disposes;
                    // only the out value ptc is read.
                    using (_brep.GetPointContainment(tetraederPoint, out ptc))
                    {
                        if (ptc == PointContainment.Inside)
                        {
                            plane.Normal = plane.Normal.Negate();
                        }
                    }
                }
            }
        }

        private void IndexSides()
        {
            // Every kept surface, planar or cylindrical, is given the parent timber to set its
            // index from.
            foreach (BrepSurface surf in Surfaces)
            {
                surf.SetIndex(this.parentTimber);
            }
        }

        public void GenerateNCOperations()
        {
            // A fresh list on each call, so operations from an earlier call are dropped from
            // NCOperations. Surfaces keep any Operation already set on them, and the passes below
            // skip those surfaces.
            NCOperations = new List<TOperation>();
            List<BrepPlane> planes = new List<BrepPlane>();
            foreach (BrepSurface surface in Surfaces)
            {
                if (surface.IsPlane)
                {
                    planes.Add((BrepPlane)surface);
                }
            }
            // The section points are stored with X and Y swapped, so a point (40,-60) becomes
            // (-60,40). sPoints2's bounding box later serves as the rectangle that hip lines are
            // clipped against.
            Point2d[] sPoints = parentTimber.GetSectionShape();
            Point2dCollection p1 = new Point2dCollection();
            WPoint2dCollection sPoints2 = new WPoint2dCollection();
            foreach (Point2d p in sPoints)
            {
                p1.Add(new Point2d(p.Y, p.X));
                sPoints2.Add(new Point2d(p.Y, p.X));
            }
            PolylineCurve2d curve = new PolylineCurve2d(p1);
            // Planes are sorted by |Normal.Z| ascending, so vertical faces are tried first: a
            // normal (1,0,0) comes before (0.6,0,0.8).
            foreach (BrepPlane c1 in planes.OrderBy(o => Math.Abs(o.Normal.Z)))
            {
                // The first pass only takes vertical planes, with csOnly true, and skips top
                // faces, end faces and faces already claimed.
                if (c1.IsPlane && !c1.IsTopSurface && c1.Operation == null && !c1.IsEndSurface)
                {
                    Vector3d normal = c1.Normal;
                    if (IsSameValue(normal.Z, 0))
                    {
                        CheckLap(c1, true);
                    }
                }
            }
            // The second pass offers every plane still unclaimed, with csOnly false. Planes that
            // became part of a lap in the first pass now have an Operation and are skipped.
            foreach (BrepPlane c1 in planes.OrderBy(o => Math.Abs(o.Normal.Z)))
            {
                if (c1.IsPlane && !c1.IsTopSurface && c1.Operation == null && !c1.IsEndSurface)
                {
                    CheckLap(c1, false);
                }
            }
            foreach (BrepSurface surface in Surfaces)
            {
                // For a cylinder these defaults stay, so normal is the zero vector. Its Z test
                // passes, but the IsPlane checks keep cylinders out of the two plane branches.
                Plane plane = new Plane();
                Vector3d normal = new Vector3d();
                if (surface.IsPlane)
                {
                    plane = ((BrepPlane)surface).SurfPlane;
                    normal = ((PlanarEntity)plane).Normal;
                }
                if (surface.IsPlane && !surface.IsTopSurface && surface.Operation == null && IsSameValue(normal.Z, 0))
                {
                    {
                        WPoint2dCollection vp = new WPoint2dCollection();
                        WPoint2dCollection hip = new WPoint2dCollection();
                        hip.Add(new Point2d());

                        // Vertices are projected onto pXY, which drops their Z, and duplicates are
                        // removed. The first two distinct points give the hip line, so a face with
                        // fewer than two distinct footprint points makes vp[1] throw.
                        foreach (Point3d p3d in ((BrepPlane)surface).Vertices)
                        {
                            Point2d p2d = p3d.Convert2d((PlanarEntity)pXY);
                            if (!vp.Contains(p2d))
                            {
                                vp.Add(p2d);
                            }
                        }

                        Point2d hipPoint1 = vp[0];
                        Point2d hipPoint2 = vp[1];
                        Line2d hipLine = new Line2d(hipPoint1, hipPoint2);
                        // Corners of the bounding box of the swapped section. The "top" pair uses
                        // minY.
                        Point2d topLeft = new Point2d(sPoints2.minX, sPoints2.minY);
                        Point2d topright = new Point2d(sPoints2.maxX, sPoints2.minY);
                        Point2d bottomLeft = new Point2d(sPoints2.minX, sPoints2.maxY);
                        Point2d bottomRight = new Point2d(sPoints2.maxX, sPoints2.maxY);
                        Tolerance tol = new Tolerance(1E-04, 1E-04);

                        Point2dCollection hippoints = new Point2dCollection();

                        // The hip line is intersected with each of the four rectangle sides, and
                        // distinct hits are collected. A hip is made only when exactly two
                        // distinct points result. A line through a corner is hit by two sides at
                        // the same point and counts once. A line missing the rectangle gives none
                        // and no hip.
                        Point2d[] d1 = new LineSegment2d(topLeft, topright).IntersectWith(hipLine, tol);
                        if (d1 != null)
                        {
                            if (!hippoints.Contains(d1[0]))
                            {
                                hippoints.Add(d1[0]);
                            }
                        }
                        Point2d[] d2 = new LineSegment2d(bottomLeft, bottomRight).IntersectWith(hipLine, new Tolerance(1E-04, 1E-04));
                        if (d2 != null)
                        {
                            if (!hippoints.Contains(d2[0]))
                            {
                                hippoints.Add(d2[0]);
                            }
                        }
                        Point2d[] d3 = new LineSegment2d(topLeft, bottomLeft).IntersectWith(hipLine, new Tolerance(1E-04, 1E-04));
                        if (d3 != null)
                        {
                            if (!hippoints.Contains(d3[0]))
                            {
                                hippoints.Add(d3[0]);
                            }
                        }
                        Point2d[] d4 = new LineSegment2d(topright, bottomRight).IntersectWith(hipLine, new Tolerance(1E-04, 1E-04));
                        if (d4 != null)
                        {
                            if (!hippoints.Contains(d4[0]))
                            {
                                hippoints.Add(d4[0]);
                            }
                        }

                        if (hippoints.Count == 2)
                        {
                            hipPoint1 = hippoints[0];
                            hipPoint2 = hippoints[1];

                            // Branches on the quadrant of the normal's XY direction. A normal with
                            // X or Y exactly zero matches no branch, and the face gets no hip
                            // here. The first two branches measure against +Y and the last two
                            // against -Y; branches two and four store the value in Bevel, branches
                            // one and three in Angle.
                            if (normal.X > 0 && normal.Y > 0)
                            {
                                // rotation is 90 minus the angle, in degrees, between +Y and the
                                // normal's XY part; a normal (0.707,0.707,0) gives 90-45 = 45.
                                double rotation = 90 - axisY.GetAngleTo(new Vector3d(normal.X, normal.Y, 0)) * 180 / Math.PI;
                                Point2d p = new Point2d();

                                // For a normal with positive X the clipped endpoint with the
                                // larger X is used, and for negative X the smaller.
                                if (hipPoint1.X > hipPoint2.X)
                                {
                                    p = hipPoint1;
                                }
                                else
                                {
                                    p = hipPoint2;
                                }
                                TOHip hip2 = new TOHip();
                                hip2.Angle = rotation;
                                // Example: H=200, B=100 and p=(20,30) give CrossMeasY 100-30=70
                                // and CrossMeasZ 50+20=70, measured from reference side 2.
                                hip2.CrossMeasY = (parentTimber.H / 2) - p.Y;
                                hip2.CrossMeasZ = (parentTimber.B / 2) + p.X;
                                hip2.ReferenceSide = 2;
                                surface.Operation = hip2;
                                NCOperations.Add(hip2);
                            }
                            else if (normal.X < 0 && normal.Y > 0)
                            {
                                double rotation = 90 - axisY.GetAngleTo(new Vector3d(normal.X, normal.Y, 0)) * 180 / Math.PI;
                                Point2d p = new Point2d();

                                if (hipPoint1.X < hipPoint2.X)
                                {
                                    p = hipPoint1;
                                }
                                else
                                {
                                    p = hipPoint2;
                                }
                                TOHip hip2 = new TOHip();
                                hip2.Bevel = rotation;
                                hip2.CrossMeasY = (parentTimber.H / 2) + p.Y;
                                hip2.CrossMeasZ = (parentTimber.B / 2) - p.X;
                                hip2.ReferenceSide = 4;
                                surface.Operation = hip2;
                                NCOperations.Add(hip2);
                            }
                            else if (normal.X < 0 && normal.Y < 0)
                            {
                                // Measured against -Y. A normal (-0.6,-0.8,0) lies about 36.87
                                // degrees from (0,-1,0), which gives a rotation of about 53.13.
                                double rotation = 90 - axismY.GetAngleTo(new Vector3d(normal.X, normal.Y, 0)) * 180 / Math.PI;
                                Point2d p = new Point2d();

                                if (hipPoint1.X < hipPoint2.X)
                                {
                                    p = hipPoint1;
                                }
                                else
                                {
                                    p = hipPoint2;
                                }
                                TOHip hip2 = new TOHip();
                                hip2.Angle = rotation;
                                hip2.CrossMeasY = (parentTimber.H / 2) + p.Y;
                                hip2.CrossMeasZ = (parentTimber.B / 2) - p.X;
                                hip2.ReferenceSide = 4;
                                surface.Operation = hip2;
                                NCOperations.Add(hip2);
                            }
                            else if (normal.X > 0 && normal.Y < 0)
                            {
                                double rotation = 90 - axismY.GetAngleTo(new Vector3d(normal.X, normal.Y, 0)) * 180 / Math.PI;
                                Point2d p = new Point2d();

                                if (hipPoint1.X > hipPoint2.X)
                                {
                                    p = hipPoint1;
                                }
                                else
                                {
                                    p = hipPoint2;
                                }
                                TOHip hip2 = new TOHip();
                                hip2.Bevel = rotation;
                                hip2.CrossMeasY = (parentTimber.H / 2) - p.Y;
                                hip2.CrossMeasZ = (parentTimber.B / 2) + p.X;
                                hip2.ReferenceSide = 2;
                                surface.Operation = hip2;
                                NCOperations.Add(hip2);
                            }
                        }
                    }
                }
                else if (surface.IsPlane && !surface.IsTopSurface && surface.Operation == null)
                {
                    // The normal is forced into Z >= 0, so the angles below come from the same
                    // half-space for both ends of the member.
                    if (normal.Z < 0)
                    {
                        normal = normal.Negate();
                    }
                    // Example for normal (0,0,1): angleAroundY is 90 (XZ part against +X), bevel
                    // is 180-90 = 90, and crossComp is 180-90 = 90.
                    double angleAroundY = axisX.GetAngleTo(new Vector3d(normal.X, 0, normal.Z)) * 180 / Math.PI;
                    double bevel = 180 - axisY.GetAngleTo(new Vector3d(normal.X, normal.Y, normal.Z)) * 180 / Math.PI;
                    double crossComp = 180 - axisY.GetAngleTo(new Vector3d(0, normal.Y, normal.Z)) * 180 / Math.PI;

                    // A segment along the member's centre line x=y=0, reaching 1e7 past both ends,
                    // so it meets any face plane that crosses that line. The hit point's Z gives
                    // the cut's position along the length.
                    LineSegment3d setYaxis = new LineSegment3d(new Point3d(0, 0, -10000000), new Point3d(0, 0, parentTimber.Length + 10000000));
                    var listpoints = setYaxis.IntersectWith(plane);
                    if (listpoints == null)// sometimes doesnt work... so this is added... insurance
                    {
                        Plane newPl = new Plane(((BrepPlane)surface).Edges.First().StartPoint, ((BrepPlane)surface).Edges.ElementAt(1).StartPoint, ((BrepPlane)surface).Edges.ElementAt(2).StartPoint);
                        listpoints = setYaxis.IntersectWith(newPl);
                    }
                    if (listpoints != null)
                    {
                        Point3d p = listpoints.First();

                        TOSaw saw = new TOSaw();
                        // The cut belongs to the nearer end. With Length 3000, a hit at z=2900
                        // gives 100 < 2900, so it is Right with LengthX 100. A hit at z=200 is
                        // Left with LengthX 2800, and its three angles are mirrored as 180 minus
                        // each value.
                        if ((parentTimber.Length - p.Z) < p.Z)
                        {
                            saw.Orientation = TOperation.TOOrientation.Right;
                            saw.LengthX = parentTimber.Length - p.Z;
                            saw.CrossMeasY = parentTimber.B / 2;
                            saw.CrossMeasZ = parentTimber.H / 2;
                            saw.Angle = angleAroundY;
                            saw.Bevel = bevel;
                            saw.TopAngle = crossComp;
                            surface.Operation = saw;
                            NCOperations.Add(saw);
                        }
                        else
                        {
                            saw.Orientation = TOperation.TOOrientation.Left;
                            saw.LengthX = parentTimber.Length - p.Z;
                            saw.CrossMeasY = parentTimber.B / 2;
                            saw.CrossMeasZ = parentTimber.H / 2;
                            saw.Angle = 180 - angleAroundY;
                            saw.Bevel = 180 - bevel;
                            saw.TopAngle = 180 - crossComp;
                            surface.Operation = saw;
                            NCOperations.Add(saw);
                        }
                    }
                }
                else if (surface.IsCylinder)
                {
                    BrepCylinder cylinder = (BrepCylinder)surface;
                    TODrill drill = new TODrill();
                    // The angle between -Y and the cylinder axis projected onto XY, in degrees. An
                    // axis (1,0,0) gives 90: reference side 2 with Bevel 0. An axis (0,1,0) gives
                    // 180: reference side 3 with Bevel 0.
                    double angleAroundY = (axisY.Negate()).GetAngleTo(new Vector3d(cylinder.Axis.X, cylinder.Axis.Y, 0)) * 180 / Math.PI;
                    if ((IsBiggerAngle(angleAroundY, 45) && IsSmallerAngle(angleAroundY, 135)) || (IsBiggerAngle(angleAroundY, 225) && IsSmallerAngle(angleAroundY, 315)))
                    {
                        drill.ReferenceSide = 2;
                        drill.Angle = 0;
                        drill.Bevel = angleAroundY - 90;
                        drill.LengthX = parentTimber.Length - cylinder.Origin.Z;
                        drill.CrossMeasY = (parentTimber.H / 2) - cylinder.Origin.Y;
                        drill.CrossMeasZ = (parentTimber.B / 2) - cylinder.Origin.X;
                        drill.DrillDiam = 2 * cylinder.Radius;
                        surface.Operation = drill;
                    }
                    else
                    {
                        drill.ReferenceSide = 3;
                        drill.Angle = 0;
                        drill.Bevel = (angleAroundY - 180);
                        drill.LengthX = parentTimber.Length - cylinder.Origin.Z;
                        drill.CrossMeasY = (parentTimber.B / 2) + cylinder.Origin.X;
                        drill.CrossMeasZ = (parentTimber.H / 2) + cylinder.Origin.Y;
                        drill.DrillDiam = 2 * cylinder.Radius;
                        surface.Operation = drill;
                    }
                    // Every cylinder adds one drill, whichever branch set it up.
                    NCOperations.Add(drill);
                }
            }
        }

        /// <summary>
        /// Tries to build a lap around fPlane from its perpendicular neighbours. With one
        /// neighbour, it looks for a face opposite fPlane to make a three-face lap, and otherwise
        /// makes an open lap. With two parallel neighbours it picks the hinge face. It then
        /// measures the lap, picks a reference side from fPlane's direction and computes rotations
        /// in that side's frame. Returns true only when it records a lap.
        /// </summary>
        private bool CheckLap(BrepPlane fPlane, bool csOnly)
        {
            BrepPlane Hplane = null;
            BrepPlane Cplane = null;
            BrepPlane Tplane = null;
            List<BrepSurface> SideSurfaces = fPlane.GetPerpendicularNextSurfaces(true, csOnly);
            List<BrepSurface> RemoveSideSurfaces = new List<BrepSurface>();
            if (SideSurfaces.Count > 0)
            {
                foreach (LineSegment3d edge1 in fPlane.Edges)
                {
                    foreach (BrepSurface plane2 in SideSurfaces)
                    {
                        // An end or top surface is dropped, and the loop moves straight on to the
                        // next neighbour.
                        if (plane2.IsEndSurface || plane2.IsTopSurface)
                        {
                            // A surface may be added here more than once. Each entry in
                            // RemoveSideSurfaces later removes one occurrence from SideSurfaces.
                            RemoveSideSurfaces.Add(plane2);
                            continue;
                        }
                        foreach (LineSegment3d edge2 in ((BrepPlane)plane2).Edges)
                        {
                            // A neighbour is dropped when one of its edges is collinear with an
                            // edge of fPlane and the point one fPlane-normal step out from that
                            // edge's midpoint is off the neighbour's plane. Both tests use a
                            // tolerance of 0.001.
                            if (edge2.IsColinearTo(edge1, new Tolerance(0.001, 0.001)))
                            {
                                if (!((BrepPlane)plane2).SurfPlane.IsOn(edge2.MidPoint.Add(fPlane.Normal), new Tolerance(0.001, 0.001)))
                                {
                                    RemoveSideSurfaces.Add(plane2);
                                    break;
                                }
                            }
                        }

                    }
                }
                foreach (BrepSurface plane2 in RemoveSideSurfaces)
                {
                    SideSurfaces.Remove(plane2);
                }
            }
            // Only one or two remaining neighbours can make a lap. Any other count leaves Hplane
            // null and records nothing.
            switch (SideSurfaces.Count)
            {
                case 1:
                    {
                        BrepSurface currentSurface = SideSurfaces[0];
                        if (!currentSurface.IsTopSurface && !currentSurface.IsEndSurface && currentSurface.IsPlane)
                        {
                            BrepPlane inSurface = (BrepPlane)currentSurface;
                            if (csOnly)
                            {
                                // In the first pass, when fPlane's normal leans more toward Y than
                                // X, the two faces swap roles. For example a normal (0,1,0) makes
                                // the neighbour become fPlane, and the swapped fPlane is also what
                                // the conjoint direction is taken from below.
                                if (CompareTools.IsBigger(Math.Abs(fPlane.Normal.Y), Math.Abs(fPlane.Normal.X)))
                                {
                                    BrepPlane temPlane = fPlane;
                                    fPlane = inSurface;
                                    inSurface = temPlane;
                                }
                            }


                            if (IsSameAngle(fPlane.Normal.GetAngleTo(inSurface.Normal) * 180 / Math.PI, 90))
                            {
                                foreach (BrepSurface cSurface1 in inSurface.NextSurfaces)
                                {
                                    if (!cSurface1.IsTopSurface && !cSurface1.IsEndSurface && cSurface1.IsPlane)
                                    {
                                        BrepPlane inCSurface = (BrepPlane)cSurface1;

                                        double angleP = inSurface.Normal.GetAngleTo(inCSurface.Normal) * 180 / Math.PI;
                                        // An opposite face must be parallel to fPlane, at 90
                                        // degrees to the connecting face, and have a different
                                        // PointOnPlane. In that case fPlane is the hinge, the
                                        // opposite face is the third face and the neighbour
                                        // connects them.
                                        if (inCSurface.SurfPlane.PointOnPlane != fPlane.SurfPlane.PointOnPlane && IsSameAngle(angleP, 90) && fPlane.SurfPlane.IsParallelTo(inCSurface.SurfPlane))
                                        {
                                            Hplane = fPlane;
                                            Tplane = inCSurface;
                                            Cplane = inSurface;
                                            break;
                                        }
                                    }
                                }
                                // When the loop above found no opposite face, the open-lap roles
                                // are used.
                                if (Hplane == null)
                                {
                                    Hplane = inSurface;
                                    Cplane = fPlane;
                                    Tplane = null;
                                }
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        BrepPlane cSurface1 = (BrepPlane)SideSurfaces[0];
                        BrepPlane cSurface2 = (BrepPlane)SideSurfaces[1];
                        Vector3d firstVectorRight = GetRightDirection(fPlane, cSurface1);
                        Vector3d secondVectorRight = GetRightDirection(fPlane, cSurface2);
                        // A two-neighbour lap needs the two neighbours to be parallel. When their
                        // directions from GetRightDirection match, both become hinge and third
                        // faces around fPlane; otherwise a neighbour that is an end face or
                        // already claimed is passed over for the other.
                        if (cSurface1.SurfPlane.IsParallelTo(cSurface2.SurfPlane))
                        {
                            if (firstVectorRight.Equals(secondVectorRight))
                            {
                                Hplane = cSurface1;
                                Tplane = cSurface2;
                                Cplane = fPlane;
                            }
                            else if (cSurface1.IsEndSurface || cSurface1.Operation != null)
                            {
                                Hplane = cSurface2;
                                Cplane = fPlane;
                            }
                            else if (cSurface2.IsEndSurface || cSurface2.Operation != null)
                            {
                                Hplane = cSurface1;
                                Cplane = fPlane;
                            }
                            else
                            {
                                // The mid-length point on the centre line. The neighbour whose
                                // shared edge with fPlane lies farther from it is not used as the
                                // hinge.
                                Point3d lengthpoint = new Point3d(0, 0, parentTimber.Length / 2);

                                Point3d frontpoint = GetConjointEdgeCenter(fPlane, cSurface1); // compare distances to mid length (which face is outside (there will be cover))
                                Point3d backpoint = GetConjointEdgeCenter(fPlane, cSurface2);
                                // Example with Length 4000: shared edges centred at (0,0,500) and
                                // (0,0,1200) lie 1500 and 800 from (0,0,2000). The first is
                                // farther, so cSurface2 becomes the hinge and fPlane's normal is
                                // replaced by the negated second direction.
                                if (lengthpoint.DistanceTo(frontpoint) > lengthpoint.DistanceTo(backpoint))
                                {
                                    Hplane = cSurface2;
                                    fPlane.Normal = secondVectorRight.Negate();
                                    Cplane = fPlane;
                                }
                                else
                                {
                                    Hplane = cSurface1;
                                    Cplane = fPlane;
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            if (Hplane != null && Cplane != null)
            {
                TOLap lap = new TOLap();
                double lapHingeLength = 0;
                // lap.Length becomes the largest distance from a connecting-face vertex to the
                // hinge plane, starting from the value a new TOLap carries. A hinge at z=0 with
                // vertices at z 0 and 80 gives 80.
                foreach (Point3d point in Cplane.Vertices)
                {
                    double distance = Math.Abs(Hplane.SurfPlane.GetSignedDistanceTo(point));
                    if (distance > lap.Length)
                    {
                        lap.Length = distance;
                    }
                }
                foreach (Point3d point in Hplane.Vertices)
                {
                    double distance = Math.Abs(Cplane.SurfPlane.GetSignedDistanceTo(point));
                    if (distance > lapHingeLength)
                    {
                        lapHingeLength = distance;
                    }
                }
                Point3d conjpoint;
                if (Tplane != null)//if there is third surface we need to find which one is between us
                {
                    // With a third face the reference point is the connecting face's centre. When
                    // the third face's normal points to +Z, it swaps roles with the hinge.
                    conjpoint = Cplane.GetCenter();
                    Vector3d tpVector = Tplane.Normal;
                    if (tpVector.Z > 0)
                    {
                        BrepPlane tmpPlane = Tplane;
                        Tplane = Hplane;
                        Hplane = tmpPlane;
                    }
                }
                else
                {
                    // An open lap uses the midpoint of the edge shared by hinge and connecting
                    // face, or (0,0,0) when no shared edge is found.
                    conjpoint = GetConjointEdgeCenter(Hplane, Cplane);
                }

                // Position along the member measured back from its far end: Length 3000 and a
                // point at z=500 give 2500.
                lap.LengthX = parentTimber.Length - conjpoint.Z;


                // The direction is fPlane's current normal, including any flip made by the
                // two-neighbour case above.
                Vector3d conjoint = GetRightDirection(fPlane, Hplane);
                BrepSurface.eReferenceSide referenceSide = BrepSurface.eReferenceSide.NoReference;
                // The angle of the direction's XY part from +X, given the sign of its Y, so it
                // runs from -180 to 180. Reference sides: within ±45 is TopBottom, beyond ±135 is
                // TopTop, -135 to -45 is SideBottom, and 45 to 135 is SideTop. A direction
                // (0,-1,0) gives -90, which is SideBottom. If none of these tests sets a side,
                // NoReference remains and no case below runs.
                double angleZX = axisX.GetAngleTo(new Vector3d(conjoint.X, conjoint.Y, 0)) * 180 / Math.PI;
                if (IsSmaller(conjoint.Y, 0))
                {
                    angleZX = -1 * angleZX;
                }
                if (IsBiggerOrSameAngle(angleZX, -45) && IsSmallerOrSameAngle(angleZX, 45))
                    referenceSide = BrepSurface.eReferenceSide.TopBottom;
                if (IsSmallerOrSameAngle(angleZX, -135) || IsBiggerOrSameAngle(angleZX, 135))
                    referenceSide = BrepSurface.eReferenceSide.TopTop;
                if (IsBiggerAngle(angleZX, -135) && IsSmallerAngle(angleZX, -45))
                    referenceSide = BrepSurface.eReferenceSide.SideBottom;
                if (IsBiggerAngle(angleZX, 45) && IsSmallerAngle(angleZX, 135))
                    referenceSide = BrepSurface.eReferenceSide.SideTop;

                Vector3d hRightVector = new Vector3d();

                // Takes the hinge normal pointing toward the first connecting-face vertex that
                // lies off the hinge plane. If every vertex lies on it, the zero vector remains.
                foreach (Point3d point in Cplane.Vertices)
                {
                    if (!Hplane.SurfPlane.IsOn(point))
                    {
                        if (Hplane.SurfPlane.GetSignedDistanceTo(point) > 0)
                        {
                            hRightVector = Hplane.SurfPlane.Normal;
                        }
                        else
                        {
                            Vector3d vector = Hplane.SurfPlane.Normal;
                            hRightVector = vector.Negate();
                        }
                        break;
                    }
                }
                lap.Orientation = TOLap.TOLOrientation.Right;
                // A lap is Left when that vector points to -Z or when a third face exists, and
                // Right otherwise.
                if (hRightVector.Z < 0 || (Tplane != null))
                {
                    lap.Orientation = TOLap.TOLOrientation.Left;
                }
                double xRotate = 0;
                double yRotate = 0;
                double zRotate = 0;

                switch (referenceSide)
                {
                    #region TopBottom
                    case BrepSurface.eReferenceSide.TopBottom:
                        Vector3d axisHOR = new Vector3d(1, 0, 0);
                        lap.Rotation = axisHOR.GetAngleTo(new Vector3d(conjoint.X, 0, conjoint.Z)) * 180 / Math.PI;
                        Vector3d startVector2 = new Vector3d(-1, 0, 0);
                        Vector3d endVector2 = new Vector3d(1, 0, 0);
                        Point3d sourcePt2 = new Point3d(0, 0, 0);
                        Point3d targetPt2 = new Point3d(0.5 * parentTimber.B, -0.5 * parentTimber.H, parentTimber.Length);
                        // Maps the world origin to (B/2, -H/2, Length) and sends world X, Y, Z to
                        // (0,0,-1), (0,-1,0), (-1,0,0), so a vector along the member, (0,0,1),
                        // becomes (-1,0,0). The connecting face's normal in this frame gives
                        // rotations about X and Y against (0,0,-1). The hinge normal gives the
                        // rotation about Z against (1,0,0).
                        Matrix3d mat2 = Matrix3d.AlignCoordinateSystem(sourcePt2, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1),
                                            targetPt2, new Vector3d(0, 0, -1), new Vector3d(0, -1, 0), new Vector3d(-1, 0, 0));
                        Vector3d pLOCNormal = Cplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        xRotate = Vector3dTools.GetAngleDegAroundX(pLOCNormal, new Vector3d(0, 0, -1));
                        yRotate = Vector3dTools.GetAngleDegAroundY(pLOCNormal, new Vector3d(0, 0, -1));
                        pLOCNormal = Hplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        Vector3d axisVEC = new Vector3d(1, 0, 0);
                        axisVEC = axisVEC.GetNormal();
                        zRotate = Vector3dTools.GetAngleDegAroundZ(pLOCNormal, axisVEC);

                        // For a Right lap the X and Y rotations change sign.
                        if (lap.Orientation == TOLap.TOLOrientation.Right)
                        {
                            lap.Rotation = -1 * lap.Rotation;
                            xRotate = -1 * xRotate;
                            yRotate = -1 * yRotate;
                        }

                        lap.ReferenceSide = (int)referenceSide;
                        // Example: H=200, B=100 and conjpoint (10,-20,z) give CrossMeasY
                        // 100+20=120 and CrossMeasZ 50-10=40.
                        lap.CrossMeasY = (parentTimber.H / 2) - conjpoint.Y;
                        lap.CrossMeasZ = (parentTimber.B / 2) - conjpoint.X;
                        lap.Rotation = xRotate;
                        lap.Bevel = yRotate;
                        lap.Angle = zRotate;
                        break;
                    #endregion
                    #region TopTop
                    case BrepSurface.eReferenceSide.TopTop:
                        startVector2 = new Vector3d(-1, 0, 0);
                        endVector2 = new Vector3d(1, 0, 0);
                        sourcePt2 = new Point3d(0, 0, 0);
                        // This frame sits at (-B/2, H/2, Length), with world X, Y, Z sent to
                        // (0,0,1), (0,1,0), (-1,0,0), so both cross measures add the point's
                        // coordinates instead of subtracting them.
                        targetPt2 = new Point3d(-0.5 * parentTimber.B, 0.5 * parentTimber.H, parentTimber.Length);
                        mat2 = Matrix3d.AlignCoordinateSystem(sourcePt2, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1),
                                            targetPt2, new Vector3d(0, 0, 1), new Vector3d(0, 1, 0), new Vector3d(-1, 0, 0));
                        Vector3d verCON_HOR = new Vector3d(1, 0, 0);
                        Vector3d conjointRotated = conjoint.TransformBy(mat2);
                        xRotate = endVector2.GetAngleTo(conjointRotated, new Vector3d(0, 0, 1)) * 180 / Math.PI;
                        yRotate = endVector2.GetAngleTo(conjointRotated, new Vector3d(0, 1, 0)) * 180 / Math.PI;
                        zRotate = endVector2.GetAngleTo(conjointRotated, new Vector3d(1, 0, 0)) * 180 / Math.PI;
                        lap.Rotation = startVector2.GetAngleTo(new Vector3d(conjoint.X, 0, conjoint.Z)) * 180 / Math.PI;
                        Vector3d axisHOR3 = new Vector3d(1, 0, -1);
                        axisHOR3 = axisHOR3.GetNormal();
                        pLOCNormal = Cplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        xRotate = Vector3dTools.GetAngleDegAroundX(pLOCNormal, new Vector3d(0, 0, -1));
                        yRotate = Vector3dTools.GetAngleDegAroundY(pLOCNormal, new Vector3d(0, 0, -1));
                        pLOCNormal = Hplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        axisVEC = new Vector3d(1, 0, 0);
                        axisVEC = axisVEC.GetNormal();
                        zRotate = Vector3dTools.GetAngleDegAroundZ(pLOCNormal, axisVEC);

                        if (lap.Orientation == TOLap.TOLOrientation.Right)
                        {
                            lap.Rotation = -1 * lap.Rotation;
                            xRotate = -1 * xRotate;
                            yRotate = -1 * yRotate;
                        }

                        lap.Angle = axisY.Negate().GetAngleTo(new Vector3d(0, hRightVector.Y, hRightVector.Z)) * 180 / Math.PI;
                        lap.Bevel = angleZX;

                        lap.ReferenceSide = (int)referenceSide;
                        lap.CrossMeasY = (parentTimber.H / 2) + conjpoint.Y;
                        lap.CrossMeasZ = (parentTimber.B / 2) + conjpoint.X;
                        lap.Rotation = xRotate;
                        lap.Bevel = yRotate;
                        lap.Angle = zRotate;
                        break;
                    #endregion
                    #region SideBottom
                    // Uses the same frame as TopBottom, but the connecting normal is measured
                    // about X against (0,1,0) and the Y rotation is fixed at 0.
                    case BrepSurface.eReferenceSide.SideBottom:
                        Vector3d axisTOP = new Vector3d(0, -1, 0);
                        lap.Rotation = axisTOP.GetAngleTo(new Vector3d(conjoint.X, 0, conjoint.Z)) * 180 / Math.PI;
                        startVector2 = new Vector3d(-1, 0, 0);
                        endVector2 = new Vector3d(1, 0, 0);
                        sourcePt2 = new Point3d(0, 0, 0);
                        targetPt2 = new Point3d(0.5 * parentTimber.B, -0.5 * parentTimber.H, parentTimber.Length);

                        mat2 = Matrix3d.AlignCoordinateSystem(sourcePt2, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1),
                                            targetPt2, new Vector3d(0, 0, -1), new Vector3d(0, -1, 0), new Vector3d(-1, 0, 0));
                        pLOCNormal = Cplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        xRotate = Vector3dTools.GetAngleDegAroundX(pLOCNormal, new Vector3d(0, 1, 0));
                        yRotate = 0;
                        pLOCNormal = Hplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        axisVEC = new Vector3d(1, 0, 0);
                        axisVEC = axisVEC.GetNormal();
                        zRotate = Vector3dTools.GetAngleDegAroundZ(pLOCNormal, axisVEC);

                        if (lap.Orientation == TOLap.TOLOrientation.Right)
                        {
                            lap.Rotation = -1 * lap.Rotation;
                            xRotate = -1 * xRotate;
                            yRotate = -1 * yRotate;
                        }
                        lap.ReferenceSide = (int)referenceSide;
                        // On the side faces the cross measures swap axes: CrossMeasY comes from B
                        // and x, and CrossMeasZ from H and y.
                        lap.CrossMeasY = (parentTimber.B / 2) - conjpoint.X;
                        lap.CrossMeasZ = (parentTimber.H / 2) + conjpoint.Y;
                        lap.Rotation = xRotate;
                        lap.Bevel = yRotate;
                        lap.Angle = zRotate;
                        break;
                    #endregion
                    #region SideTop
                    // Uses the same frame as TopTop, with the X rotation measured against (0,1,0)
                    // and the Y rotation fixed at 0. Its cross measures are B/2 + x and H/2 - y.
                    case BrepSurface.eReferenceSide.SideTop:
                        startVector2 = new Vector3d(0, 1, 0);
                        endVector2 = new Vector3d(1, 0, 0);
                        sourcePt2 = new Point3d(0, 0, 0);
                        targetPt2 = new Point3d(-0.5 * parentTimber.B, 0.5 * parentTimber.H, parentTimber.Length);
                        mat2 = Matrix3d.AlignCoordinateSystem(sourcePt2, new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1),
                                            targetPt2, new Vector3d(0, 0, 1), new Vector3d(0, 1, 0), new Vector3d(-1, 0, 0));
                        Vector3d axisVER = new Vector3d(1, 0, 0);
                        conjointRotated = conjoint.TransformBy(mat2);
                        lap.Rotation = startVector2.GetAngleTo(new Vector3d(0, conjoint.Y, conjoint.Z)) * 180 / Math.PI;
                        pLOCNormal = Cplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        xRotate = Vector3dTools.GetAngleDegAroundX(pLOCNormal, new Vector3d(0, 1, 0));
                        yRotate = 0;
                        pLOCNormal = Hplane.Normal;
                        pLOCNormal = pLOCNormal.TransformBy(mat2);
                        pLOCNormal = pLOCNormal.GetNormal();
                        axisVEC = new Vector3d(1, 0, 0);
                        axisVEC = axisVEC.GetNormal();
                        zRotate = Vector3dTools.GetAngleDegAroundZ(pLOCNormal, axisVEC);

                        if (lap.Orientation == TOLap.TOLOrientation.Right)
                        {
                            lap.Rotation = -1 * lap.Rotation;
                            xRotate = -1 * xRotate;
                            yRotate = -1 * yRotate;
                        }
                        lap.ReferenceSide = (int)referenceSide;
                        lap.CrossMeasY = (parentTimber.B / 2) + conjpoint.X;
                        lap.CrossMeasZ = (parentTimber.H / 2) - conjpoint.Y;
                        lap.Rotation = xRotate;
                        lap.Bevel = yRotate;
                        lap.Angle = zRotate;
                        break;
                        #endregion
                }
                if (Tplane == null)
                {
                    // A lap without a third face is flagged open.
                    lap.OpenLap = true;
                }
                // The lap is recorded only when the connecting face is still free. All of its
                // faces are then marked, so the later passes in GenerateNCOperations skip them.
                if (Cplane != null && Cplane.Operation == null)
                {
                    Cplane.Operation = lap;
                    if (Hplane != null)
                    {
                        Hplane.Operation = lap;
                    }
                    if (Tplane != null)
                    {
                        Tplane.Operation = lap;
                    }
                    NCOperations.Add(lap);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns pplane's Normal as it stands when called, so a normal flipped by SetNormals or
        /// reassigned in CheckLap is what callers receive.
        /// </summary>
        private Vector3d GetRightDirection(BrepPlane pplane, BrepPlane chplane)
        {
            Tolerance tol = new Tolerance(0.1, 0.1);
            foreach (LineSegment3d line in chplane.Edges)
            {
                if (line.IsPerpendicularTo(pplane.SurfPlane, tol))
                {
                    if (pplane.SurfPlane.IsOn(line.StartPoint))
                    {
                        Vector3d dir1 = line.Direction;
                        break;
                    }
                    else if (pplane.SurfPlane.IsOn(line.EndPoint))
                    {
                        Vector3d direction = line.Direction.Negate();
                        break;
                    }
                }
            }
            return pplane.Normal;
        }
        /// <summary>
        /// Returns the direction of the first chplane edge lying on pplane's plane, or the zero
        /// vector when no edge does.
        /// </summary>
        private Vector3d GetLapAngleRightDirection(BrepPlane pplane, BrepPlane chplane)
        {
            Vector3d retVector = new Vector3d();
            foreach (LineSegment3d edge in chplane.Edges)
            {
                if (edge.IsOn(pplane.SurfPlane))
                {
                    retVector = edge.Direction;
                    break;
                }
            }
            return retVector;
        }
        /// <summary>
        /// Two edges match when their endpoints are equal by Point3d.Equals in the same or reversed
        /// order, and the first match's midpoint is returned. With no match the result is (0,0,0).
        /// </summary>
        private Point3d GetConjointEdgeCenter(BrepPlane pl1, BrepPlane pl2)
        {
            Point3d retEdge = new Point3d();
            foreach (LineSegment3d ls1 in pl1.Edges)
            {
                foreach (LineSegment3d ls2 in pl2.Edges)
                {
                    if ((ls1.StartPoint.Equals(ls2.StartPoint) && ls1.EndPoint.Equals(ls2.EndPoint)) || (ls1.StartPoint.Equals(ls2.EndPoint) && ls1.EndPoint.Equals(ls2.StartPoint)))
                    {
                        retEdge = ls1.MidPoint;
                        return retEdge;
                    }
                }
            }
            return retEdge;
        }



        /// <summary>
        /// Fixed axes and planes through the origin. pXY (normal Z) gives hip footprints, pXZ
        /// (normal Y) is the projection plane for CalcShapes, and axismY is the -Y reference for
        /// hips whose normal has negative Y.
        /// </summary>
        private static readonly Vector3d axisX = new Vector3d(1, 0, 0);
        private static readonly Vector3d axisY = new Vector3d(0, 1, 0);
        private static readonly Vector3d axisZ = new Vector3d(0, 0, 1);
        private static readonly Vector3d axismY = new Vector3d(0, -1, 0);
        private static readonly Plane pXY = new Plane(new Point3d(0, 0, 0), axisZ);
        private static readonly Plane pXZ = new Plane(new Point3d(0, 0, 0), axisY);
        private static readonly Plane pYZ = new Plane(new Point3d(0, 0, 0), axisX);

    }
}
