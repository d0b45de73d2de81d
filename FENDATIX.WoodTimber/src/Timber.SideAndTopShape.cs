/*
 * Derives 2D outlines of a timber from the 3D solid inside its block: a side outline in the
 * model's Z–X plane and a top outline in the Z–Y plane. Both methods open a transaction and scale
 * the block's first solid by the reference's scale factors. They then walk the B-rep faces that
 * pass a bounding-block direction test and turn each face contour into a counter-clockwise closed
 * polyline and a region. Later regions are subtracted from the first one. The result is the
 * region's point list, or a rectangle built from Length and B or H when no region was made. The
 * top method also passes interior loops, full circles included, to AddHole, and an exception
 * raised inside either transaction block makes the method return null.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.BoundaryRepresentation;
using MD = FendaTix.AutoCAD.Datas;
using Autodesk.AutoCAD.Runtime;
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using static FENDATIX.WoodTimber.Wood.WoodBrepTools;
using FENDATIX.WoodTimber.Wood;
using FENDATIX.WoodTimber.Tools;

namespace FENDATIX.WoodTimber;

public partial class Timber
{
        /// <summary>
        /// Dim of timber that see on side of it.
        /// </summary>
        /// <returns></returns>
        public WPoint2dCollection GetSideShape()
    {
        // The transaction is aborted in the finally block below, so the solid's TransformBy and
        // any other edit made through it are rolled back and not saved.
        using (var tran = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
        {
            // Minimum polyline area for a contour to count: a loop with area 0.000005 fails the
            // test below and never reaches the region step.
            double tol = 0.00001;
            try
            {

                // Collects the temporary objects made below (polylines, curve collections, regions
                // and the final profile) so the finally block can hand them all to
                // DisposeDBObjects in one place.
                Stack<IDisposable> disposables = new Stack<IDisposable>();
                try
                {
                    // TimberId must name a BlockReference; any other entity type makes the cast
                    // throw, and the catch turns that into a null result.
                    var obj = (BlockReference)tran.GetObject(TimberId, OpenMode.ForRead);
                    var btr = (BlockTableRecord)tran.GetObject(obj.BlockTableRecord, OpenMode.ForRead);
                    Solid3d solid = null;
                    disposables.Push(solid);
                    // Only the first Solid3d in the block definition is used, because the loop
                    // stops there. It is opened for write because TransformBy modifies it. The
                    // matrix holds only the reference's scale factors, so coordinates match the
                    // placed size but not its position or rotation.
                    foreach (ObjectId id in btr)
                    {
                        var ent = (Entity)tran.GetObject(id, OpenMode.ForWrite);
                        if (ent is Solid3d)
                        {
                            solid = (Solid3d)ent;
                            solid.TransformBy(obj.ScaleFactors.GetMatrix());
                            break;
                        }
                    }


                    Region profile = null;
                    // The Brep is disposed when the loop ends; faces, bound blocks, surfaces and
                    // contours are disposed one by one inside it.
                    using (Brep AcDbBrep = new Brep(solid))
                        foreach (var face in AcDbBrep.Faces)
                        {
                            var boundBlock = face.BoundBlock;
                            // A face is used only when both the X component of Direction1 and the
                            // Z component of Direction3 of its bounding block are non-zero under
                            // IsSameValue's tolerance.
                            if (!boundBlock.Direction1.X.IsSameValue(0))//Not side is fail
                            {
                                if (!boundBlock.Direction3.Z.IsSameValue(0))//Not side is fail
                                {
                                    // A face surface of any other type makes this cast throw,
                                    // which ends the whole method with null.
                                    var s = (ExternalBoundedSurface)face.Surface;
                                    // Only the first region becomes the outline, and every later
                                    // contour is subtracted from it.
                                    var contours = s.GetContours();
                                    List<Point3d> wpoints = new List<Point3d>();
                                    foreach (var conturItem in contours)
                                    {
                                        var contourData = conturItem.Contour;
                                        var ents = contourData.GetCurve3ds();

                                        var points = new WPoint2dCollection();

                                        foreach (var ent in ents)
                                        {
                                            if (ent is ExternalCurve3d)
                                            {
                                                ExternalCurve3d ec = (ExternalCurve3d)ent;

                                                wpoints.Add(ec.StartPoint);

                                                // Projects onto the model Z–X plane with Z as the
                                                // first 2D coordinate, so a start point (x=5, y=2,
                                                // z=300) becomes (300, 5). Only start points are
                                                // kept, so each curve, arcs included, adds at most
                                                // one vertex.
                                                var p = new Point2d(ec.StartPoint.Z, ec.StartPoint.X);
                                                // Points already present within tolerance are
                                                // skipped, so vertices that coincide after
                                                // flattening to 2D are listed once.
                                                if (!points.PrecisionContains(p))
                                                {
                                                    points.Add(p);
                                                }

                                            }
                                            ent.Dispose();
                                        }

                                        // A contour whose points all lie on one line has no area
                                        // in this plane and produces no polyline or region.
                                        if (!points.IsColinear())//Bỏ đường dọc
                                        {
                                            // An orientation failure is swallowed and the points
                                            // are used in their current order.
                                            try
                                            {
                                                points.SetCounterClockwise();
                                            }
                                            catch { }
                                            points.IgnoreLinePoints();

                                            var pline = new Polyline();
                                            disposables.Push(pline);
                                            foreach (var item in points)
                                            {
                                                // Each vertex is appended at the end with zero bulge
                                                // and zero widths, so the polyline has straight
                                                // segments only.
                                                pline.AddVertexAt(pline.NumberOfVertices, item, 0, 0, 0);
                                            }
                                            pline.Closed = true;

                                            if (pline.Area > tol)
                                            {
                                                try
                                                {
                                                    // Region.CreateFromCurves takes its curves in a
                                                    // DBObjectCollection; this single closed polyline is
                                                    // expected to give one region at index 0.
                                                    var dbc = new DBObjectCollection();
                                                    disposables.Push(dbc);
                                                    dbc.Add(pline);

                                                    var dbr = Region.CreateFromCurves(dbc);
                                                    disposables.Push(dbr);

                                                    // The first region created becomes the outline.
                                                    // profile is null in this branch, so the
                                                    // null-conditional Dispose on the next line calls
                                                    // nothing.
                                                    if (profile == null)//First
                                                    {
                                                        profile?.Dispose();

                                                        profile = (Region)dbr[0];

                                                    }
                                                    else//Merge
                                                    {
                                                        // A failing BooleanOperation is swallowed, which
                                                        // leaves the outline unchanged for that contour.
                                                        var preg = (Region)dbr[0];
                                                        disposables.Push(preg);
                                                        try
                                                        {
                                                            profile.BooleanOperation(BooleanOperationType.BoolSubtract, preg);
                                                        }
                                                        catch { }
                                                    }

                                                }
                                                catch { }
                                            }

                                        }

                                        conturItem.Dispose();
                                    }

                                    s.Dispose();


                                }
                            }
                            boundBlock.Dispose();
                            face.Dispose();
                        }
                    // The profile is pushed so that finally disposes it; any return value below is
                    // computed from it before finally runs.
                    disposables.Push(profile);
                    if (profile == null)
                    {
                        // No usable region was found, so the fallback is a rectangle running from
                        // 0 to Length and centred on 0 with width B. With Length 1000 and B 60
                        // this gives (0,-30), (1000,-30), (1000,30), (0,30).
                        WPoint2dCollection pnts = new WPoint2dCollection();
                        //Default Region
                        pnts.Add(new Point2d(0, -B / 2));
                        pnts.Add(new Point2d(0 + Length, -B / 2));
                        pnts.Add(new Point2d(0 + Length, B / 2));
                        pnts.Add(new Point2d(0, B / 2));
                        return pnts;
                    }
                    else
                    {
                        // GetWPoints reads the region into a point collection before the finally
                        // block disposes the region.
                        return profile.GetWPoints();
                    }

                }
                catch (System.Exception)
                { }
                finally
                {
                    // Runs on success, on error and after the returns above. It disposes the
                    // temporary objects and then aborts, so the scaled solid is never written
                    // back.
                    FendaTix.AutoCAD.Tools.GlobalTools.DisposeDBObjects(disposables);
                    tran.Abort();
                    tran.Dispose();
                }

            }
            catch (System.Exception)
            { }
        }
        // Reached only when an exception was swallowed, so callers must handle a null shape.
        return null;
    }



        /// <summary>
        /// Dim of timber that see on top of it.
        /// </summary>
        /// <returns></returns>
        public WPoint2dCollection GetTopShape()
    {
        // Same transaction pattern as GetSideShape: the abort in finally discards the scaling.
        using (var tran = FendaTix.AutoCAD.Tools.GlobalTools.NewTrans())
        {
            double tol = 0.00001;
            try
            {

                Stack<IDisposable> disposables = new Stack<IDisposable>();
                try
                {
                    // Hole candidates: full circles found among the arcs, plus every contour that
                    // has area in this plane. Once the outline is known, the candidates that do
                    // not lie on its edge go to AddHole.
                    List<WPoint2dCollection> holedWpoints = new List<WPoint2dCollection>();
                    var obj = (BlockReference)tran.GetObject(TimberId, OpenMode.ForRead);
                    var btr = (BlockTableRecord)tran.GetObject(obj.BlockTableRecord, OpenMode.ForRead);

                    Solid3d solid = null;
                    disposables.Push(solid);

                    foreach (ObjectId id in btr)
                    {
                        var ent = (Entity)tran.GetObject(id, OpenMode.ForWrite);
                        if (ent is Solid3d)
                        {
                            solid = (Solid3d)ent;
                            solid.TransformBy(obj.ScaleFactors.GetMatrix());
                            break;
                        }
                    }

                    Region profile = null;
                    using (Brep AcDbBrep = new Brep(solid))
                        foreach (var face in AcDbBrep.Faces)
                        {
                            var boundBlock = face.BoundBlock;

                            // Top faces are chosen by a non-zero Y on Direction2 and a non-zero Z
                            // on Direction3 of the bounding block, in place of the X test used for
                            // the side shape.
                            if (!boundBlock.Direction2.Y.IsSameValue(0))//Not side is fail
                            {
                                if (!boundBlock.Direction3.Z.IsSameValue(0))//Not side is fail
                                {
                                    var s = (ExternalBoundedSurface)face.Surface;
                                    var contours = s.GetContours();
                                    foreach (var conturItem in contours)
                                    {
                                        var contourData = conturItem.Contour;
                                        var ents = contourData.GetCurve3ds();

                                        var points = new WPoint2dCollection();
                                        foreach (var ent in ents)
                                        {
                                            if (ent is ExternalCurve3d)
                                            {
                                                ExternalCurve3d ec = (ExternalCurve3d)ent;
                                                // A straight edge adds its start point projected
                                                // onto Z and Y, so (x=5, y=20, z=300) becomes (300,
                                                // 20). Curves that are neither lines nor circular
                                                // arcs add nothing.
                                                if (ec.IsLineSegment)
                                                {
                                                    var p = new Point2d(ec.StartPoint.Z, ec.StartPoint.Y);
                                                    if (!points.PrecisionContains(p))
                                                    {
                                                        points.Add(p);
                                                    }
                                                }
                                                else if (ec.IsCircularArc)
                                                {
                                                    var arc = (CircularArc3d)ec.NativeCurve;
                                                    // An arc counts as a full circle only when its
                                                    // bounding block spans the diameter both along Y and
                                                    // along Z; for radius 10 both extents must be 20.
                                                    // Partial arcs add no points.
                                                    if (FendaTix.AutoCAD.Tools.CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction1.Y), arc.Radius * 2))
                                                    {
                                                        if (FendaTix.AutoCAD.Tools.CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction2.Z), arc.Radius * 2))
                                                        {
                                                            // The circle is stored as its four quadrant points
                                                            // in the order left, bottom, right, top, which runs
                                                            // counter-clockwise, and each is added with PI/2.
                                                            // For centre Z=100, Y=0 and radius 10 the points are
                                                            // (90,0), (100,-10), (110,0) and (100,10).
                                                            var p = new Point2d(arc.Center.Z - arc.Radius, arc.Center.Y);
                                                            points.Add(p, Math.PI / 2);
                                                            p = new Point2d(arc.Center.Z, arc.Center.Y - arc.Radius);
                                                            points.Add(p, Math.PI / 2);
                                                            p = new Point2d(arc.Center.Z + arc.Radius, arc.Center.Y);
                                                            points.Add(p, Math.PI / 2);
                                                            p = new Point2d(arc.Center.Z, arc.Center.Y + arc.Radius);
                                                            points.Add(p, Math.PI / 2);
                                                            // The add below skips this collection when it is
                                                            // already listed, so each loop appears once in
                                                            // holedWpoints.
                                                            holedWpoints.Add(points);
                                                        }
                                                    }
                                                    arc.Dispose();
                                                }
                                            }
                                            ent.Dispose();
                                        }


                                        // This is the same colinear filter as the side shape,
                                        // except that here a SetCounterClockwise failure is not
                                        // caught locally and ends the method with null.
                                        if (!points.IsColinear())//Bỏ đường dọc
                                        {
                                            points.SetCounterClockwise();
                                            points.IgnoreLinePoints();

                                            // Every contour with area becomes a hole candidate
                                            // here, the outer boundary included; the IsOnEdge test
                                            // after the loop is what keeps the boundary out of
                                            // AddHole.
                                            if (!holedWpoints.Contains(points))
                                            {
                                                holedWpoints.Add(points);
                                            }

                                            var pline = new Polyline();
                                            disposables.Push(pline);

                                            foreach (var item in points)
                                            {
                                                pline.AddVertexAt(pline.NumberOfVertices, item, 0, 0, 0);
                                            }
                                            pline.Closed = true;

                                            if (pline.Area > tol)
                                            {
                                                var dbc = new DBObjectCollection();
                                                disposables.Push(dbc);

                                                dbc.Add(pline);

                                                // dbr stays null when region creation fails. The
                                                // first-region branch then throws on dbr[0], which
                                                // is caught and leaves profile null, so a later
                                                // contour can still become the outline. The merge
                                                // branch checks for null instead.
                                                DBObjectCollection dbr = null;
                                                try
                                                {
                                                    dbr = Region.CreateFromCurves(dbc);
                                                    disposables.Push(dbr);
                                                }
                                                catch { }

                                                if (profile == null)//First
                                                {
                                                    if (profile != null)
                                                    {
                                                        profile.Dispose();
                                                    }
                                                    try
                                                    {
                                                        profile = (Region)dbr[0];
                                                    }
                                                    catch { }
                                                }
                                                else//Merge
                                                {
                                                    if (dbr != null)
                                                    {
                                                        var preg = (Region)dbr[0];
                                                        disposables.Push(preg);
                                                        try
                                                        {
                                                            profile.BooleanOperation(BooleanOperationType.BoolSubtract, preg);
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }

                                        }

                                        conturItem.Dispose();
                                    }

                                    s.Dispose();

                                }
                            }
                            boundBlock.Dispose();
                            face.Dispose();

                        }
                    disposables.Push(profile);



                    // The fallback rectangle uses H instead of B across the length. With Length
                    // 1000 and H 120 it gives (0,-60), (1000,-60), (1000,60), (0,60).
                    WPoint2dCollection pnts;
                    // Create Default Region
                    if (profile == null)
                    {

                        pnts = new WPoint2dCollection();
                        //Default Region
                        pnts.Add(new Point2d(0, -H / 2));
                        pnts.Add(new Point2d(0 + Length, -H / 2));
                        pnts.Add(new Point2d(0 + Length, H / 2));
                        pnts.Add(new Point2d(0, H / 2));
                    }
                    else
                    {
                        pnts = profile.GetWPoints();
                    }

                    #region Add holes

                    // Holes are registered as a side effect, so each call of this method passes
                    // the loops to AddHole with the top reference side again. A loop that IsOnEdge
                    // reports as lying on the outline edge is skipped.
                    foreach (var wPnts in holedWpoints)
                    {
                        if (!pnts.IsOnEdge(wPnts))
                        {
                            AddHole(wPnts, THole.THoleRefSide.Top);
                        }
                        // Each candidate is disposed after the test, whether or not it was passed
                        // to AddHole.
                        wPnts.Dispose();
                    }

                    #endregion

                    // pnts is built before finally disposes the profile region and aborts the
                    // transaction.
                    return pnts;
                }
                catch (System.Exception)
                { }
                catch
                { }
                finally
                {
                    // The temporary objects are disposed first and the transaction is aborted
                    // after, so the solid's scaling is discarded on every path.
                    FendaTix.AutoCAD.Tools.GlobalTools.DisposeDBObjects(disposables);
                    tran.Abort();
                    tran.Dispose();
                }
                
            }
            catch (System.Exception)
            { }
        }
        // Reached only after a swallowed exception, so the top shape can be null and no holes may
        // have been added.
        return null;
    }

}
