/*
 * Derives 2D outlines of a timber's solid for drawing and for hole detection.
 * GetTopShapeAndSideShape and GetSectionShape each open a transaction, take the first Solid3d in
 * the block that TimberId's reference uses, and scale it by the reference's scale factors. They
 * then walk its boundary-representation faces, turning each face loop into a closed polyline and
 * then an AutoCAD region whose points become the returned outline. The top/side method also keeps
 * every loop as a point collection and passes those not on the outline's edge to AddHole. The
 * transaction is always aborted, so the scaling and write-opens never reach the drawing.
 * CheckAxisPosition tests whether a solid starts at Z = 0 and is centred on X and Y, the frame the
 * fallback rectangles assume, and calls MoveP1Z when it isn't.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

#region AutoCAD
#region AutoCAD Namespaces
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using FendaTix.AutoCAD.Tools;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Face = Autodesk.AutoCAD.BoundaryRepresentation.Face;


#endregion



#endregion


namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {

        #region Methods

        /// <summary>
        /// Find timber's top and side shapes
        /// </summary>
        public void GetTopShapeAndSideShape(out Tools.WPoint2dCollection topShape, out Tools.WPoint2dCollection sideShape)
        {
            // The out values start as null, so any failure swallowed by the empty catches below
            // leaves callers with null instead of a partial shape.
            topShape = null;
            sideShape = null;
            // The transaction is never committed. The finally block aborts it, which rolls back
            // the in-place scaling of the solid opened for write.
            using (Transaction tr = GlobalTools.NewTrans())
            {
                // Smallest polyline area, in square drawing units, that counts as a real loop.
                // Smaller loops are skipped before any region is built.
                double Gap = 0.00001;
                try
                {
                    // Collects the temporary polylines, collections and regions made below, so
                    // GlobalTools.DisposeDBObjects can release them in the finally block whether
                    // or not an exception occurred.
                    Stack<IDisposable> Ds = new Stack<IDisposable>();
                    try
                    {
                        // Every non-colinear loop ends up in one of these lists, outer outlines as
                        // well as inner ones, together with each full circle found. The IsOnEdge
                        // test at the end decides which of them become holes.
                        List<Tools.WPoint2dCollection> retHoleShapes_Top = new List<Tools.WPoint2dCollection>();
                        List<Tools.WPoint2dCollection> retHoleShapes_Side = new List<Tools.WPoint2dCollection>();
                        // TimberId must name a BlockReference. Any other object makes this cast
                        // throw, and the outer catch then returns with both shapes null.
                        BlockReference tmbr = (BlockReference)tr.GetObject(TimberId, OpenMode.ForRead);
                        BlockTableRecord tmRec = (BlockTableRecord)tr.GetObject(tmbr.BlockTableRecord, OpenMode.ForRead);
                        Solid3d sld = null;
                        Ds.Push(sld);
                        // Only the first Solid3d in the block definition is used, because the loop
                        // breaks on it. If the block holds no solid, sld is still null when the
                        // Brep is built.
                        foreach (ObjectId oid in tmRec)
                        {
                            // Opened for write because TransformBy changes the solid. The abort in
                            // finally undoes that change.
                            Entity ent = (Entity)tr.GetObject(oid, OpenMode.ForWrite);
                            if (ent is Solid3d)
                            {
                                sld = (Solid3d)ent;
                                // Scale3d.GetMatrix is a pure scaling matrix, so the faces are
                                // measured at the inserted size. The reference's position and
                                // rotation are not applied, so all coordinates stay in the block's
                                // own axes.
                                sld.TransformBy(tmbr.ScaleFactors.GetMatrix());
                                break;
                            }
                        }
                        Region rgn1 = null;
                        Region rgn2 = null;
                        using (Brep monoSld = new Brep(sld))
                        {
                            foreach (Face fs in monoSld.Faces)
                            {
                                BoundBlock3d bb = fs.BoundBlock;
                                // matchX holds when the face's bounding block has extent in Y
                                // through Direction2 and in Z through Direction3. Such faces are
                                // projected to (Z, Y) for the top outline. matchY uses
                                // Direction1.X and Direction3.Z and projects to (Z, X) for the
                                // side outline. A face can satisfy both and feed both.
                                bool matchX = !Tools.PointsTools.IsSameValue(bb.Direction2.Y, 0) &&
                                    !Tools.PointsTools.IsSameValue(bb.Direction3.Z, 0);
                                bool matchY = !Tools.PointsTools.IsSameValue(bb.Direction1.X, 0) &&
                                    !Tools.PointsTools.IsSameValue(bb.Direction3.Z, 0);

                                if (matchX || matchY)
                                {
                                    ExternalBoundedSurface ebs = (ExternalBoundedSurface)fs.Surface;

                                    // These flags are fixed per face, before its loops are read.
                                    // For a face that starts with no region, each of its loops'
                                    // regions replaces the current one. For every later face, each
                                    // loop's region is subtracted from the region already held.
                                    bool initRgn1 = rgn1 == null;
                                    bool initRgn2 = rgn2 == null;
                                    // Each CurveBoundary is one closed loop of the face, and each
                                    // loop gets its own pair of point collections.
                                    foreach (CurveBoundary loop in ebs.GetContours())
                                    {
                                        CurveBoundaryData crvData = loop.Contour;
                                        Entity3d[] e3ds = crvData.GetCurve3ds();
                                        Tools.WPoint2dCollection wp2dcBorders;
                                        Tools.WPoint2dCollection wp2dcHoles;


                                        wp2dcBorders = new Tools.WPoint2dCollection();
                                        wp2dcHoles = new Tools.WPoint2dCollection();

                                        foreach (Entity3d e3d in e3ds)
                                        {
                                            // Edges that aren't ExternalCurve3d add no points but
                                            // are still disposed below.
                                            if (e3d is ExternalCurve3d)
                                            {
                                                ExternalCurve3d e3dCrv = (ExternalCurve3d)e3d;
                                                Point2d p2d;

                                                if (matchX)
                                                {
                                                    // Only the start point of a straight edge is taken.
                                                    // In a closed loop each edge ends where the next one
                                                    // starts, so every vertex is met once, and
                                                    // PrecisionContains drops repeats within tolerance.
                                                    if (e3dCrv.IsLineSegment)
                                                    {
                                                        p2d = new Point2d(e3dCrv.StartPoint.Z,
                                                            e3dCrv.StartPoint.Y);
                                                        if (!wp2dcBorders.PrecisionContains(p2d))
                                                            wp2dcBorders.Add(p2d);
                                                    }
                                                    else if (e3dCrv.IsCircularArc)
                                                    {
                                                        CircularArc3d arc =
                                                            (CircularArc3d)e3dCrv.NativeCurve;


                                                        // An arc counts as a full circle only when its
                                                        // bounding block spans the diameter in both Y and Z,
                                                        // with either direction vector on either axis.
                                                        // Math.Abs allows for negative directions. For
                                                        // radius 10 both extents must be 20; a partial arc
                                                        // fails the test and adds nothing.
                                                        if ((CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction1.Y),
                                                            arc.Radius * 2) &&
                                                            CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction2.Z),
                                                            arc.Radius * 2)) ||
                                                            (CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction2.Y),
                                                            arc.Radius * 2) &&
                                                            CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction1.Z),
                                                            arc.Radius * 2)))


                                                        {
                                                            // The four quadrant points go left, bottom, right,
                                                            // top, which is counterclockwise in (Z, Y), and each
                                                            // is passed with π/2. For a centre at Z 500, Y 0 and
                                                            // radius 10 they are (490, 0), (500, -10), (510, 0),
                                                            // (500, 10).
                                                            p2d = new Point2d(arc.Center.Z - arc.Radius,
                                                                arc.Center.Y);
                                                            wp2dcBorders.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z,
                                                                 arc.Center.Y - arc.Radius);
                                                            wp2dcBorders.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z + arc.Radius,
                                                                arc.Center.Y);
                                                            wp2dcBorders.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z,
                                                                 arc.Center.Y + arc.Radius);
                                                            wp2dcBorders.Add(p2d, Math.PI / 2);

                                                            // The circle's collection is listed as a hole here.
                                                            // The Contains check further down finds this same
                                                            // instance, so it is not listed twice.
                                                            retHoleShapes_Top.Add(wp2dcBorders);
                                                        }
                                                        // The native arc is a separate object from e3d and
                                                        // is disposed here. e3d itself is disposed after
                                                        // both branches.
                                                        arc.Dispose();
                                                    }
                                                }

                                                // Same steps as the top branch, but the points are
                                                // projected to (Z, X) and the circle test uses Z and
                                                // X extents.
                                                if (matchY)
                                                {
                                                    if (e3dCrv.IsLineSegment)
                                                    {
                                                        p2d = new Point2d(
                                                            e3dCrv.StartPoint.Z,
                                                            e3dCrv.StartPoint.X);
                                                        if (!wp2dcHoles.PrecisionContains(p2d))
                                                            wp2dcHoles.Add(p2d);
                                                    }
                                                    else if (e3dCrv.IsCircularArc)
                                                    {
                                                        CircularArc3d arc =
                                                            (CircularArc3d)e3dCrv.NativeCurve;

                                                        if ((CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction1.Z),
                                                            arc.Radius * 2) &&
                                                            CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction2.X),
                                                            arc.Radius * 2)) ||
                                                            (CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction2.Z),
                                                            arc.Radius * 2) &&
                                                            CompareTools.IsSameValue(Math.Abs(arc.BoundBlock.Direction1.X),
                                                            arc.Radius * 2)))
                                                        {
                                                            p2d = new Point2d(arc.Center.Z - arc.Radius,
                                                                arc.Center.X);
                                                            wp2dcHoles.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z,
                                                                 arc.Center.X - arc.Radius);
                                                            wp2dcHoles.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z + arc.Radius,
                                                                arc.Center.X);
                                                            wp2dcHoles.Add(p2d, Math.PI / 2);

                                                            p2d = new Point2d(arc.Center.Z,
                                                                 arc.Center.X + arc.Radius);
                                                            wp2dcHoles.Add(p2d, Math.PI / 2);

                                                            retHoleShapes_Side.Add(wp2dcHoles);
                                                        }
                                                        arc.Dispose();
                                                    }
                                                }

                                            }
                                            e3d.Dispose();
                                        }


                                        // Loops whose points all lie on one line enclose no area
                                        // and are skipped entirely. They produce no polyline and
                                        // no hole candidate.
                                        if (!wp2dcBorders.IsColinear())
                                        {
                                            // The loop is put in counterclockwise order before
                                            // IgnoreLinePoints reduces it. That same order matches
                                            // the fallback rectangles and the circle points.
                                            wp2dcBorders.SetCounterClockwise();

                                            wp2dcBorders.IgnoreLinePoints();
                                            if (!retHoleShapes_Top.Contains(wp2dcBorders))
                                                retHoleShapes_Top.Add(wp2dcBorders);
                                            Polyline poly = new Polyline();
                                            Ds.Push(poly);
                                            foreach (Point2d p2d in wp2dcBorders)
                                            {
                                                // Each vertex is appended at the current end with
                                                // zero bulge and zero widths, so every segment is
                                                // straight, including those between the four circle
                                                // points.
                                                poly.AddVertexAt(poly.NumberOfVertices, p2d, 0, 0, 0);

                                            }

                                            poly.Closed = true;

                                            // Skips slivers below Gap so that region creation and
                                            // subtraction only see loops with real area.
                                            if (poly.Area > Gap)
                                            {
                                                DBObjectCollection polys = new DBObjectCollection();
                                                Ds.Push(polys);
                                                polys.Add(poly);
                                                DBObjectCollection objs = null;
                                                try
                                                {
                                                    // CreateFromCurves throws for curves it cannot close
                                                    // into a region. The empty catch then leaves objs
                                                    // null.
                                                    objs = Region.CreateFromCurves(polys);
                                                    Ds.Push(objs);
                                                }
                                                catch
                                                {
                                                }
                                                // If objs is null or empty here, reading objs[0]
                                                // throws inside the try and rgn1 keeps its earlier
                                                // value.
                                                if (initRgn1)
                                                {
                                                    if (rgn1 != null && objs != null && objs.Count > 0)
                                                    {
                                                        // The previous region is disposed only when a new
                                                        // one exists to take its place, so rgn1 is never
                                                        // left disposed but still assigned.
                                                        rgn1.Dispose();
                                                    }
                                                    try
                                                    {
                                                        rgn1 = (Region)objs[0];
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    if (objs != null)
                                                    {
                                                        Region rgn = (Region)objs[0];
                                                        Ds.Push(rgn);
                                                        try
                                                        {
                                                            // Subtracts this loop's area from rgn1 in place. A
                                                            // failed subtraction is ignored and rgn1 keeps its
                                                            // shape.
                                                            rgn1.BooleanOperation(BooleanOperationType.BoolSubtract, rgn);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                        }


                                        // Side loops follow the same path as top loops, except
                                        // that a failure to reorder the points is tolerated and
                                        // the loop is still used.
                                        if (!wp2dcHoles.IsColinear())
                                        {
                                            try
                                            {
                                                wp2dcHoles.SetCounterClockwise();
                                            }
                                            catch (System.Exception ex)
                                            {
                                            }
                                            wp2dcHoles.IgnoreLinePoints();
                                            // Listed without a Contains check, unlike the top
                                            // branch.
                                            retHoleShapes_Side.Add(wp2dcHoles);
                                            Polyline poly = new Polyline();
                                            Ds.Push(poly);
                                            foreach (Point2d p2d in wp2dcHoles)
                                            {
                                                poly.AddVertexAt(poly.NumberOfVertices, p2d, 0, 0, 0);
                                            }
                                            poly.Closed = true;


                                            if (poly.Area > Gap)
                                            {
                                                // The whole region step sits in one try. Any
                                                // failure, including an empty objs, skips this loop
                                                // without touching rgn2.
                                                try
                                                {
                                                    DBObjectCollection polys = new DBObjectCollection();
                                                    Ds.Push(polys);
                                                    polys.Add(poly);
                                                    DBObjectCollection objs = Region.CreateFromCurves(polys);
                                                    Ds.Push(objs);
                                                    if (initRgn2)
                                                    {
                                                        if (rgn2 != null)
                                                            rgn2.Dispose();
                                                        rgn2 = (Region)objs[0];

                                                    }
                                                    else
                                                    {
                                                        Region rgn = (Region)objs[0];
                                                        Ds.Push(rgn);
                                                        try
                                                        {
                                                            rgn2.BooleanOperation(BooleanOperationType.BoolSubtract, rgn);
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                        }
                                        // The loop and then the surface are disposed as soon as
                                        // their points and regions have been taken.
                                        loop.Dispose();
                                    }
                                    ebs.Dispose();
                                }
                                // The bounding block and the face are disposed for every face,
                                // matching or not.
                                bb.Dispose();
                                fs.Dispose();
                            }
                        }

                        // Both regions are queued for disposal now, but disposal only runs in
                        // finally, after GetWPoints below has read them.
                        Ds.Push(rgn2);
                        Ds.Push(rgn1);
                        // With no region, the top shape is a Length × H rectangle running from 0
                        // to Length and centred on 0. For Length 3000 and H 200 it is (3000,-100),
                        // (3000,100), (0,100), (0,-100), listed counterclockwise.
                        if (rgn1 == null)
                        {
                            topShape = new Tools.WPoint2dCollection();
                            topShape.Add(new Point2d(Length, -H / 2));
                            topShape.Add(new Point2d(Length, +H / 2));
                            topShape.Add(new Point2d(0, +H / 2));
                            topShape.Add(new Point2d(0, -H / 2));
                        }
                        else
                        {
                            // A region that yields no points falls back to the same rectangle as a
                            // missing region.
                            topShape = Tools.WRegion.GetWPoints(rgn1);
                            if (topShape.Count == 0)
                            {
                                topShape = new Tools.WPoint2dCollection();
                                topShape.Add(new Point2d(Length, -H / 2));
                                topShape.Add(new Point2d(Length, +H / 2));
                                topShape.Add(new Point2d(0, +H / 2));
                                topShape.Add(new Point2d(0, -H / 2));
                            }
                        }
                        // The side fallback is the same kind of rectangle, but uses B for its
                        // width.
                        if (rgn2 == null)
                        {
                            sideShape = new Tools.WPoint2dCollection();
                            sideShape.Add(new Point2d(Length, -B / 2));
                            sideShape.Add(new Point2d(Length, +B / 2));
                            sideShape.Add(new Point2d(0, +B / 2));
                            sideShape.Add(new Point2d(0, -B / 2));
                        }
                        else
                        {
                            sideShape = Tools.WRegion.GetWPoints(rgn2);
                            if (sideShape.Count == 0)
                            {
                                sideShape = new Tools.WPoint2dCollection();
                                sideShape.Add(new Point2d(Length, -B / 2));
                                sideShape.Add(new Point2d(Length, +B / 2));
                                sideShape.Add(new Point2d(0, +B / 2));
                                sideShape.Add(new Point2d(0, -B / 2));
                            }
                        }


                        // Only loops that IsOnEdge does not place on the outline are passed to
                        // AddHole, tagged as Top. Every collected collection is disposed after the
                        // test, whether it was added or not.
                        foreach (Tools.WPoint2dCollection wp2dc in retHoleShapes_Top)
                        {
                            if (!topShape.IsOnEdge(wp2dc))
                                AddHole(wp2dc, THole.THoleRefSide.Top);
                            wp2dc.Dispose();
                        }
                        // Same filtering for side loops against sideShape, tagged as Side.
                        foreach (Tools.WPoint2dCollection wp2dc in retHoleShapes_Side)
                        {
                            if (!sideShape.IsOnEdge(wp2dc))
                                AddHole(wp2dc, THole.THoleRefSide.Side);
                            wp2dc.Dispose();
                        }

                    }
                    catch (System.Exception ex)
                    {
                    }
                    finally
                    {
                        // Runs on success and on failure alike. It releases the queued objects and
                        // aborts the transaction, discarding the scaling applied to the solid.
                        GlobalTools.DisposeDBObjects(Ds);
                        tr.Abort();
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Returns the outline of the face whose bounding block spans X and Y, as points in (Y, X),
        /// or null when an exception is swallowed. If no face matches, rgn2 stays null and that
        /// null is what GetPoints receives.
        /// </summary>
        public Point2d[] GetSectionShape()
        {
            using (Transaction tr = GlobalTools.NewTrans())
            {
                try
                {
                    // Holds the temporary objects for disposal in finally, as in
                    // GetTopShapeAndSideShape.
                    Stack<IDisposable> Ds = new Stack<IDisposable>();

                    try
                    {
                        // TimberId must name a BlockReference. Any other object throws, and the
                        // method returns null.
                        BlockReference tmbr = (BlockReference)tr.GetObject(TimberId, OpenMode.ForRead);
                        BlockTableRecord tmRec = (BlockTableRecord)tr.GetObject(tmbr.BlockTableRecord, OpenMode.ForRead);
                        Solid3d sld = null;
                        Ds.Push(sld);
                        // Only the first Solid3d is used, scaled by the reference's scale factors
                        // just as in the top/side method.
                        foreach (ObjectId oid in tmRec)
                        {
                            Entity ent = (Entity)tr.GetObject(oid, OpenMode.ForWrite);
                            if (ent is Solid3d)
                            {
                                sld = (Solid3d)ent;
                                sld.TransformBy(tmbr.ScaleFactors.GetMatrix());
                                break;
                            }
                        }
                        Region rgn2 = null;

                        using (Brep monoSld = new Brep(sld))
                        {
                            foreach (Face fs in monoSld.Faces)
                            {
                                BoundBlock3d bb = fs.BoundBlock;
                                // Only faces extending in X and Y, the beam's end faces, take part
                                // here, and only the first of them: the other end face is the same
                                // outline and would take it all away. Faces along the length are
                                // skipped.
                                if (rgn2 != null)
                                    break;
                                // Selects faces whose bounding block has extent in X through
                                // Direction1 and in Y through Direction2.
                                if (!Tools.PointsTools.IsSameValue(bb.Direction1.X, 0) &&
                                    !Tools.PointsTools.IsSameValue(bb.Direction2.Y, 0))
                                {


                                    ExternalBoundedSurface ebs = (ExternalBoundedSurface)fs.Surface;
                                    bool initRgn2 = rgn2 == null;

                                    // Within the one face used, initRgn2 was fixed before this
                                    // loop, so each loop that produces a region replaces the
                                    // previous one.
                                    foreach (CurveBoundary loop in ebs.GetContours())
                                    {
                                        CurveBoundaryData crvData = loop.Contour;
                                        Entity3d[] e3ds = crvData.GetCurve3ds();
                                        Tools.WPoint2dCollection wp2dcHoles;
                                        wp2dcHoles = new Tools.WPoint2dCollection();


                                        foreach (Entity3d e3d in e3ds)
                                        {
                                            // Every external edge adds its start point whatever
                                            // its curve type, so an arc contributes only its start
                                            // point and the outline is straight between the
                                            // points.
                                            if (e3d is ExternalCurve3d)
                                            {
                                                ExternalCurve3d e3dCrv = (ExternalCurve3d)e3d;
                                                Point2d p2d;


                                                ////main shape
                                                p2d = new Point2d(
                                                    e3dCrv.StartPoint.Y,
                                                    e3dCrv.StartPoint.X);
                                                // PrecisionContains drops points that repeat within
                                                // tolerance, so each corner appears once.
                                                if (!wp2dcHoles.PrecisionContains(p2d))
                                                    wp2dcHoles.Add(p2d);
                                            }
                                            e3d.Dispose();
                                        }



                                        // At least three distinct points are needed for a closed
                                        // polyline with area.
                                        if (wp2dcHoles.Count > 2)
                                        {
                                            Polyline poly = new Polyline();
                                            Ds.Push(poly);
                                            foreach (Point2d p2d in wp2dcHoles)
                                            {
                                                poly.AddVertexAt(poly.NumberOfVertices, p2d, 0, 0, 0);
                                            }
                                            poly.Closed = true;


                                            // This area threshold of 0.01 is larger than the Gap
                                            // used for top and side shapes.
                                            if (poly.Area > 0.01)
                                            {
                                                DBObjectCollection polys = new DBObjectCollection();
                                                Ds.Push(polys);
                                                polys.Add(poly);
                                                DBObjectCollection objs = null;
                                                try
                                                {
                                                    objs = Region.CreateFromCurves(polys);
                                                    Ds.Push(objs);
                                                }
                                                catch
                                                {
                                                }
                                                // objs is null when CreateFromCurves threw, and such
                                                // a loop is then ignored.
                                                if (initRgn2 && objs != null)
                                                {
                                                    if (rgn2 != null)
                                                        rgn2.Dispose();
                                                    // The region from this loop becomes rgn2, and the
                                                    // region it replaces is disposed first.
                                                    rgn2 = (Region)objs[0];

                                                }
                                                else if (objs != null)
                                                {
                                                    Region rgn = (Region)objs[0];
                                                    Ds.Push(rgn);
                                                    try
                                                    {
                                                        // A failed subtraction is ignored and rgn2 keeps its
                                                        // shape.
                                                        rgn2.BooleanOperation(BooleanOperationType.BoolSubtract, rgn);
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                            }
                                        }
                                        // The loop and the surface are disposed once their points
                                        // have been taken.
                                        loop.Dispose();
                                    }
                                    ebs.Dispose();
                                }
                                bb.Dispose();
                                fs.Dispose();
                            }
                        }

                        Ds.Push(rgn2);

                        // The return value is computed before the finally block runs, so the
                        // points are read from rgn2 before the queued objects, rgn2 among them,
                        // are disposed.
                        return Tools.WRegion.GetPoints(rgn2);

                    }
                    catch (System.Exception ex)
                    {
                    }
                    finally
                    {
                        // Releases the queued objects and aborts the transaction, discarding the
                        // scaling applied to the solid.
                        GlobalTools.DisposeDBObjects(Ds);
                        tr.Abort();
                    }
                }
                catch (System.Exception ex)
                {
                }
            }
            // Reached only when an exception was swallowed above.
            return null;
        }

        #endregion





        /// <summary>
        /// Checks whether the solid sits in the frame the fallback shapes assume: lowest Z at 0,
        /// and X and Y extents symmetric about 0. Each failed check opens br for write and calls
        /// MoveP1Z with the same arguments, so MoveP1Z can run up to three times. Bounds.Value
        /// throws if the solid has no bounds.
        /// </summary>
        static void CheckAxisPosition(BlockReference br, Solid3d solid)
        {
            // Checks the first rule, that the solid's lowest Z equals 0.
            if (!Tools.PointsTools.IsSameValue(solid.Bounds.Value.MinPoint.Z, 0))
            {
                br.UpgradeOpen();
                MoveP1Z(br, solid);
            }
            // MaxPoint is read once here, while MinPoint is read again from Bounds at each check.
            Point3d pt = solid.Bounds.Value.MaxPoint;
            // Max plus min is 0 only when the extent is centred on 0. Y from -100 to 100 gives 0
            // and passes, while -80 to 120 gives 40 and calls MoveP1Z.
            if (!Tools.PointsTools.IsSameValue(pt.Y + solid.Bounds.Value.MinPoint.Y, 0))
            {
                br.UpgradeOpen();
                MoveP1Z(br, solid);
            }
            // Same centring test for X.
            if (!Tools.PointsTools.IsSameValue(pt.X + solid.Bounds.Value.MinPoint.X, 0))
            {
                br.UpgradeOpen();
                MoveP1Z(br, solid);
            }

        }
    }
}
