/*
 * Decides how a timber block reacts to a window-based stretch and then carries it out. StretchNew
 * checks which end corners and top-shape points fall in the selection window and classes the move
 * as parallel, perpendicular or oblique to the P1–P2 axis. It then either moves the whole block,
 * applies a section-preserving fast stretch through StretchWithoutBrep, or falls back to the
 * general Stretch. The fast path works on a clone of the block's first Solid3d, cut by planes
 * through a point where the window edges cross the solid's extents. After a general stretch that
 * is not parallel to the axis, SetCoordinatesSystemAfterBrep turns the block reference to follow
 * the new axis; the helper tests all read the shared H, Length, P1, P2 and BlockMatrix members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using FendaTix.AutoCAD.Tools;

namespace FENDATIX.WoodTimber
{
    /// <summary>
    ///     Klasa koja predstavlja zapreminski drveni element.
    /// </summary>
    public partial class Timber
    {
        #region API Methods

        #region Stretch of entity

        /// <summary>
        /// Stretches the timber by displacement v, read as a vector, for the window whose corner
        /// points are p. Every path that passes the first selection check ends by raising
        /// ModifyEnded and checking the block for null solids. If neither a corner nor a top-shape
        /// point is in the window, it returns before that and nothing changes.
        /// </summary>
        internal void StretchNew(Point3dCollection p, Point3d v)
        {
            SelectionWindow sw = new SelectionWindow(p);

            // brep marks that the general Stretch must be used instead of the section-preserving
            // fast path; later checks can only set it, never clear it.
            bool brep = false;

            #region Checking points of solid with window

            bool onlyOneOuterPointSelected;
            // A false result means none of the four end corners is in the window;
            // onlyOneOuterPointSelected means exactly one is. Either case can only use the general
            // stretch, and only if the window still catches something.
            bool b = IsAnyOuterPointSelected(sw, out onlyOneOuterPointSelected);
            if (!b || onlyOneOuterPointSelected)
            {
                if (IsAnyInnerPointSelected(sw) || onlyOneOuterPointSelected)
                {
                    if (!brep)
                    {
                        brep = true;
                    }
                }
                else
                {
                    return;
                }
            }

            #endregion

            // v arrives as a point; its coordinates are reused as the displacement vector.
            Vector3d v3d = v.GetAsVector();

            bool checkCrossingSW = false;
            // The timber axis runs from P1 to P2; the move direction relative to it picks which
            // crossing test applies below.
            bool parallel = v3d.IsParallelTo(P1.GetVectorTo(P2));
            bool perpendicular = v3d.IsPerpendicularTo(P1.GetVectorTo(P2));

            // An oblique move always needs the general stretch.
            if (!brep)
            {
                brep = !parallel && !perpendicular;
            }

            if (parallel)
            {
                // For a move along the axis, a stretch only applies when the window does not hold
                // both ends; with both ends inside, the timber is simply moved.
                checkCrossingSW = !sw.IsInside(P1) || !sw.IsInside(P2);
            }

            if (perpendicular)
            {
                // A sideways move counts as a stretch only when the window splits the four end
                // corners into selected and unselected ones.
                checkCrossingSW = IsSolidCrossingSelectionWindow(sw);
            }

            // This test runs last and overrides the two results above. Example: a window holding
            // only the P1 end leaves the points beside P2 outside, so it returns true.
            if (brep)
            {
                checkCrossingSW = SolidHasMax3PointsSelected(sw);
            }

            // When no test reports a partial selection, the tests see the whole timber as selected
            // and the block is translated instead (else branch).
            if (checkCrossingSW)
            {
                bool doFasterStretch = false;
                bool outOfEdge = false;

                // Receives IsItExtending's result, which is true when the move lengthens the
                // timber; it stays true if the fast-path analysis is skipped.
                bool breakMethod = true;

                Plane cutBottomPlane = new Plane();
                Plane cutTopPlane = new Plane();
                Matrix3d inverseMatrix;
                Vector3d moveVectorUCS = new Vector3d();
                double tempZ = 0;

                Solid3d solidClone = null;
                Point3d pointOnPlane = Point3d.Origin;

                // The fast path is only tried for a parallel or perpendicular move that has not
                // already been sent to the general stretch.
                if (!brep && (parallel || perpendicular))
                {
                    // This transaction only locates and clones the first Solid3d in the block
                    // definition and is never committed. The clone is used after the transaction
                    // ends and is disposed further down. Entities that are not solids are disposed
                    // as they are skipped.
                    using (Transaction tr = GlobalTools.NewTrans())
                    {
                        using (BlockTable bt = (BlockTable)tr.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForRead))
                        {
                            using (BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                            {
                                using (BlockReference br = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite))
                                {
                                    using (BlockTableRecord timberEntity = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite))
                                    {
                                        // inverseMatrix maps world coordinates into the block's
                                        // own coordinates, where the helper points place the
                                        // timber length along Z from 0 to Length.
                                        inverseMatrix = br.BlockTransform.Inverse();

                                        foreach (ObjectId id in timberEntity)
                                        {
                                            Entity entity = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                                            if (entity is Solid3d solid)
                                            {
                                                solidClone = (Solid3d)solid.Clone();
                                                break;
                                            }
                                            else
                                            {
                                                entity.Dispose();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    breakMethod = IsItExtending(sw, v3d, parallel, perpendicular);
                    // The world displacement in block coordinates. It serves as the normal of the
                    // cutting planes and as the offset between the two compared sections.
                    moveVectorUCS = v3d.TransformBy(inverseMatrix);
                    // tempZ is the size of the move taken from world Y, or from world X when Y is
                    // exactly zero. Example: v = (25, 0, 0) gives 25; v = (0, -30, 0) gives 30.
                    tempZ = v3d.Y;

                    if (tempZ == 0)
                    {
                        tempZ = v3d.X;
                    }

                    tempZ = Math.Abs(tempZ);

                    // The origin serves as the "no point found" result and sends the timber to the
                    // general stretch. A real point is taken into block coordinates to place the
                    // cutting plane.
                    pointOnPlane = GetPointOnPlaneThatCutingTimber(sw, inverseMatrix, moveVectorUCS, solidClone);

                    if (pointOnPlane == Point3d.Origin)
                    {
                        brep = true;
                    }
                    else
                    {
                        pointOnPlane = pointOnPlane.TransformBy(inverseMatrix);
                    }

                    // The cutting plane passes through the found point with the move direction as
                    // its normal. The section here is later compared with one taken further along.
                    cutBottomPlane = new Plane(pointOnPlane, moveVectorUCS);

                    Region topSection = new Region();
                    Region bottomSection = new Region();

                    topSection = solidClone.GetSection(cutBottomPlane);

                    if (!brep)
                    {
                        // Shortening case: the piece left beyond the cut may be shorter than the
                        // move, which outOfEdge records.
                        if (!breakMethod)
                        {
                            outOfEdge = false;
                            Solid3d cutClone = (Solid3d)solidClone.Clone();

                            double maxZ = cutClone.Bounds.Value.MaxPoint.Z;
                            double minZ = cutClone.Bounds.Value.MinPoint.Z;

                            // Slice keeps only one side of the clone; the Z extent of that
                            // remaining piece is what gets compared with the move size.
                            cutClone.Slice(cutBottomPlane);

                            double maxCutZ = cutClone.Bounds.Value.MaxPoint.Z;
                            double minCutZ = cutClone.Bounds.Value.MinPoint.Z;

                            // Example: Length 200, tempZ 30 and a remaining piece 20 long give 20
                            // < 30 and 30 < 200, so outOfEdge is true. A move of Length or more
                            // never sets it.
                            outOfEdge = (maxCutZ - minCutZ) < tempZ && tempZ < Length;

                            if (outOfEdge)
                            {
                                // lnt places a plane one unit inside an end: Length − 1 when the
                                // move points the same way as P1→P2, otherwise 1.
                                double lnt = v3d.IsCodirectionalTo(P1.GetVectorTo(P2)) ? Length - 1 : 1;
                                Point3d p1 = new Point3d(pointOnPlane.X, pointOnPlane.Y, pointOnPlane.Z);
                                Point3d p2 = new Point3d(pointOnPlane.X, pointOnPlane.Y, lnt);
                                Point3d p3 = new Point3d(pointOnPlane.X, pointOnPlane.Y, tempZ);

                                // Three sections, at the cut, at tempZ and at lnt, are compared,
                                // and the fast stretch is allowed only if all are equal. Any
                                // exception leaves doFasterStretch false, which falls back to the
                                // general stretch.
                                try
                                {
                                    Region section0 = new Region();
                                    Region section1 = new Region();
                                    Region section2 = new Region();

                                    Plane zeroPlane = new Plane(p1, moveVectorUCS);

                                    Region section00 = solidClone.GetSection(zeroPlane);

                                    section1 = solidClone.GetSection(new Plane(p3, moveVectorUCS));
                                    section2 = solidClone.GetSection(new Plane(p2, moveVectorUCS));

                                    // Each section is shifted back along Z by its distance from
                                    // the cut so all three lie in one plane before comparison.
                                    // Example: a cut at Z 40 and tempZ 70 shift section1 by −30.
                                    double tempDistace = (tempZ - pointOnPlane.Z);
                                    Vector3d tempDistanceyVector = new Vector3d(0, 0, tempDistace);
                                    double tempDistace2 = (lnt - pointOnPlane.Z);
                                    Vector3d tempDistanceyVector2 = new Vector3d(0, 0, tempDistace2);

                                    section1.TransformBy(Matrix3d.Displacement(tempDistanceyVector.Negate()));
                                    section2.TransformBy(Matrix3d.Displacement(tempDistanceyVector2.Negate()));

                                    bool checkSection = GlobalTools.AreRegionsEqual(section00, section1);
                                    bool checkSection2 = GlobalTools.AreRegionsEqual(section00, section2);

                                    doFasterStretch = checkSection && checkSection2;
                                }
                                catch (System.Exception)
                                {
                                }
                            }

                            // Take the comparison section one full move further along the normal.
                            if (!outOfEdge)
                            {
                                cutTopPlane = new Plane(pointOnPlane.Add(moveVectorUCS), moveVectorUCS);
                                bool infCheck = false;

                                // A plane beyond the solid can make GetSection throw. The section
                                // then stays the empty Region created above and is not shifted
                                // back.
                                try
                                {
                                    bottomSection = solidClone.GetSection(cutTopPlane);
                                    infCheck = true;
                                }
                                catch
                                {
                                }

                                if (infCheck)
                                {
                                    // Shifting back by the move puts this section on the first
                                    // cutting plane so it can be compared with topSection.
                                    bottomSection.TransformBy(Matrix3d.Displacement(moveVectorUCS.Negate()));
                                }
                            }
                        }
                        else
                        {
                            // Extending case: the second plane sits one unit along the move
                            // direction, whatever the move size, and its section is shifted back
                            // by that unit.
                            Vector3d normal = moveVectorUCS.GetNormal();
                            cutTopPlane = new Plane(pointOnPlane.Add(normal), moveVectorUCS);

                            bottomSection = solidClone.GetSection(cutTopPlane);
                            bottomSection.TransformBy(Matrix3d.Displacement(normal.Negate()));
                        }
                    }

                    // In the out-of-edge case, doFasterStretch already came from the three-section
                    // test and is not overwritten here.
                    if (!outOfEdge && topSection != null && bottomSection != null)
                    {
                        doFasterStretch = GlobalTools.AreRegionsEqual(topSection, bottomSection);
                    }

                    topSection?.Dispose();
                    bottomSection?.Dispose();
                }

                // This cleanup runs on every crossing path, including when the analysis was
                // skipped and these still hold their defaults.
                cutBottomPlane?.Dispose();
                solidClone?.Dispose();

                if (doFasterStretch)
                {
                    // StretchWithoutBrep receives the cutting plane, the move size and the
                    // out-of-edge flag computed above.
                    StretchWithoutBrep(moveVectorUCS, pointOnPlane, breakMethod, cutTopPlane, tempZ, outOfEdge);
                }
                else
                {
                    brep = true;
                }

                // A parallel general stretch keeps the axis direction. Any other move turns the
                // axis, so the block's coordinate system is realigned.
                if (brep)
                {
                    Stretch(p, v);

                    if (!parallel)
                    {
                        SetCoordinatesSystemAfterBrep(sw, v3d);
                    }
                }
            }
            else
            {
                // Whole timber selected: plain translation.
                Move(v3d);
            }

            ModifyEnded(this, new EventArgs());

            ContaisNULLSolids(TimberId);
        }

        /// <summary>
        /// Realigns the block after a general stretch that was not parallel to the axis. The end
        /// inside the window is the one that moved, and rotateAngle is the angle between its old
        /// and new direction from the fixed end, measured in the current UCS XY plane. The solid is
        /// turned by −rotateAngle and the block reference by the inverse of that rotation, so the
        /// turns cancel in world space while the block axis follows the new direction.
        /// </summary>
        private void SetCoordinatesSystemAfterBrep(SelectionWindow sw, Vector3d moveVector)
        {
            Point3d newPoint;
            Point3d rotatePoint;
            Point3d refPoint;

            // Works in block coordinates, where this method places P1 at the origin and P2 at (0,
            // 0, Length).
            Vector3d ucsMove = ConvertVector3dToECS(moveVector);

            bool insideP1 = sw.IsInside(P1);
            if (insideP1)
            {
                rotatePoint = new Point3d(0, 0, 0);
                newPoint = rotatePoint.Add(ucsMove);
                refPoint = new Point3d(0, 0, Length);
            }
            else if (sw.IsInside(P2))
            {
                rotatePoint = new Point3d(0, 0, Length);
                newPoint = rotatePoint.Add(ucsMove);
                refPoint = new Point3d(0, 0, 0);
            }
            else
            {
                // With neither end in the window, all three points are the origin, so both vectors
                // are zero.
                rotatePoint = Point3d.Origin;
                newPoint = Point3d.Origin;
                refPoint = Point3d.Origin;
            }
            var ucs = GlobalTools.Ed.CurrentUserCoordinateSystem;

            Vector3d refVector = refPoint.GetVectorTo(rotatePoint);
            Vector3d newVector = refPoint.GetVectorTo(newPoint);

            // Creation of Plane
            Plane plane = new Plane(ConvertPoint3dToECS(ucs.CoordinateSystem3d.Origin), ConvertVector3dToECS(ucs.CoordinateSystem3d.Xaxis), ConvertVector3dToECS(ucs.CoordinateSystem3d.Yaxis));

            // rotateAngle is the signed difference of the two directions' angles in the UCS plane.
            // A move along the old direction leaves it zero.
            double refAngle = refVector.AngleOnPlane(plane);
            double rotateAngle = newVector.AngleOnPlane(plane) - refAngle;

            // Only the first Solid3d found is transformed, and the transaction is committed only
            // then. A block without a solid is left unchanged.
            using (Transaction tr = GlobalTools.NewTrans())
            {
                using (BlockTable bt = (BlockTable)tr.GetObject(GlobalTools.Db.BlockTableId, OpenMode.ForRead))
                {
                    using (BlockTableRecord btr = (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                    {
                        using (BlockReference br = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite))
                        {
                            using (BlockTableRecord timberEntity = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite))
                            {
                                foreach (ObjectId id in timberEntity)
                                {
                                    Entity entity = (Entity)tr.GetObject(id, OpenMode.ForWrite);
                                    if (entity is Solid3d solid)
                                    {
                                        // Moving P1: the solid turns about the moved end and is
                                        // shifted back by the move, while the block reference
                                        // moves by the world vector so its insertion point follows
                                        // the new P1.
                                        if (insideP1)
                                        {
                                            Vector3d normal = plane.Normal;
                                            Point3d origin = newPoint;
                                            Matrix3d matrix = Matrix3d.Rotation(-rotateAngle, normal, origin);
                                            solid.TransformBy(matrix);
                                            solid.TransformBy(Matrix3d.Displacement(-ucsMove));
                                            br.TransformBy(Matrix3d.Displacement(moveVector));
                                            Matrix3d tempMatrix = Matrix3d.Rotation(-rotateAngle, ucs.CoordinateSystem3d.Zaxis, br.Position).Inverse();
                                            br.TransformBy(tempMatrix);
                                        }
                                        else
                                        {
                                            // Moving P2: the pivot is the old P2 position, and the
                                            // block reference stays at its insertion point and is
                                            // only turned.
                                            Vector3d normal = plane.Normal;
                                            Point3d origin = rotatePoint;
                                            Matrix3d matrix = Matrix3d.Rotation(-rotateAngle, normal, origin);
                                            solid.TransformBy(matrix);

                                            Matrix3d tempMatrix = Matrix3d.Rotation(-rotateAngle, ucs.CoordinateSystem3d.Zaxis, br.Position).Inverse();
                                            br.TransformBy(tempMatrix);
                                        }

                                        // Applied after both transforms and before the commit.
                                        MoveP1Z(br, solid);

                                        tr.Commit();
                                        return;
                                    }
                                    else
                                    {
                                        entity.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts how many of the four end corners, at ±H/2 across the section at both ends, fall
        /// in the window after mapping through BlockMatrix and dropping Z. Zero hits return false.
        /// Exactly one hit sets the out flag. Two to four hits return true with the flag false.
        /// </summary>
        private bool IsAnyOuterPointSelected(SelectionWindow sw, out bool onlyOneOuterPointSelected)
        {
            bool isAnySelected = true;
            onlyOneOuterPointSelected = false;

            List<Point2d> outerPoints = new List<Point2d>();

            Point3d swpoint1 = new Point3d(0, -(H / 2), 0).TransformBy(BlockMatrix);
            Point3d swpoint2 = new Point3d(0, H / 2, 0).TransformBy(BlockMatrix);
            Point3d swpoint3 = new Point3d(0, -(H / 2), Length).TransformBy(BlockMatrix);
            Point3d swpoint4 = new Point3d(0, H / 2, Length).TransformBy(BlockMatrix);

            outerPoints.Add(new Point2d(swpoint1.X, swpoint1.Y));
            outerPoints.Add(new Point2d(swpoint2.X, swpoint2.Y));
            outerPoints.Add(new Point2d(swpoint3.X, swpoint3.Y));
            outerPoints.Add(new Point2d(swpoint4.X, swpoint4.Y));

            int selectCount = 0;
            foreach (Point2d point in outerPoints)
            {
                if (sw.IsInside(point))
                {
                    selectCount++;
                }
            }

            if (selectCount == 0)
            {
                isAnySelected = false;
            }

            if (selectCount == 1)
            {
                onlyOneOuterPointSelected = true;
            }

            return isAnySelected;
        }

        /// <summary>
        /// Returns true as soon as one top-shape vertex lies in the window, and false for an empty
        /// shape. Shape X goes onto the block's length axis (Z) and shape Y across it before
        /// mapping to world XY.
        /// </summary>
        private bool IsAnyInnerPointSelected(SelectionWindow sw)
        {
            Point2dCollection shape = GetTopShape();

            Point2dCollectionEnumerator points = shape.GetEnumerator();

            while (points.MoveNext())
            {
                Point2d p = points.Current;
                /*
                 * In order to convert Point2d shape to Point2d WCS, first must be converted to Point3d UCS.
                 * Then check if its inside SelectionWindow
                 */

                Point2d newPoint = Convert3DPointInUCSto2DPointWCS(
                   new Point3d(
                       0,
                       p.Y,
                       p.X));
                if (sw.IsInside(newPoint))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Method converts Point3d from User Coordinate System to Point2d in World Coordinate System.
        /// </summary>
        /// <param name="point3DUCS">Point3d placed in User Coordinate System.</param>
        /// <returns>2D Point placed in World Coordinates.</returns>
        public Point2d Convert3DPointInUCSto2DPointWCS(Point3d point3DUCS)
        {
            // BlockMatrix takes block coordinates to world; Z is dropped because the window is
            // tested in plan.
            Point3d newPoint = new Point3d(point3DUCS.X, point3DUCS.Y, point3DUCS.Z).TransformBy(BlockMatrix);
            return new Point2d(newPoint.X, newPoint.Y);
        }

        /// <summary>
        /// Tests four points offset by H/2 along world X from P1 and from P2. It returns true when
        /// at least one is outside the window, so at most three are selected; all four inside gives
        /// false.
        /// </summary>
        private bool SolidHasMax3PointsSelected(SelectionWindow sw)
        {
            Point2d TR = new Point2d(P1.X + (H / 2), P1.Y);
            Point2d TL = new Point2d(P1.X - (H / 2), P1.Y);
            Point2d BR = new Point2d(P2.X + (H / 2), P2.Y);
            Point2d BL = new Point2d(P2.X - (H / 2), P2.Y);

            return !sw.IsInside(TR) || !sw.IsInside(TL) || !sw.IsInside(BR) || !sw.IsInside(BL);
        }

        /// <summary>
        /// True only when the window catches some but not all four end corners. Example: both
        /// corners at one end inside gives 2 and 2, so true; all four or none inside gives false.
        /// </summary>
        private bool IsSolidCrossingSelectionWindow(SelectionWindow sw)
        {
            List<Point2d> outerPoints = new List<Point2d>();

            Point3d swpoint1 = new Point3d(0, -(H / 2), 0).TransformBy(BlockMatrix);
            Point3d swpoint2 = new Point3d(0, H / 2, 0).TransformBy(BlockMatrix);
            Point3d swpoint3 = new Point3d(0, -(H / 2), Length).TransformBy(BlockMatrix);
            Point3d swpoint4 = new Point3d(0, H / 2, Length).TransformBy(BlockMatrix);

            outerPoints.Add(new Point2d(swpoint1.X, swpoint1.Y));
            outerPoints.Add(new Point2d(swpoint2.X, swpoint2.Y));
            outerPoints.Add(new Point2d(swpoint3.X, swpoint3.Y));
            outerPoints.Add(new Point2d(swpoint4.X, swpoint4.Y));

            int selectCount = 0;
            int unSelectCount = 0;
            foreach (Point2d point in outerPoints)
            {
                if (sw.IsInside(point))
                {
                    selectCount++;
                }
                else
                {
                    unSelectCount++;
                }
            }

            if (selectCount > 0 && unSelectCount > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///     Method intersects the selection window edges with the edges of the solid's extents.
        ///     The first intersection point found is returned in world coordinates,
        ///     or the origin when there is none.
        /// </summary>
        private Point3d GetPointOnPlaneThatCutingTimber(SelectionWindow sw, Matrix3d inverseMatrix, Vector3d moveVectorUCS, Solid3d solidClone)
        {
            // The extents are transformed corner by corner into world space and flattened into a
            // plan rectangle. line1 and line2 start as its max-X and min-X edges.
            Point3d minPoint = solidClone.GeometricExtents.MinPoint.TransformBy(BlockMatrix);
            Point3d maxPoint = solidClone.GeometricExtents.MaxPoint.TransformBy(BlockMatrix);

            Point2d minPoint2d = new Point2d(minPoint.X, minPoint.Y); //minx , miny
            Point2d maxPoint2d = new Point2d(maxPoint.X, maxPoint.Y); //maxx, maxy
            Point2d secondPoint2d = new Point2d(maxPoint.X, minPoint.Y); //maxx, miny
            Point2d thirdPoint2d = new Point2d(minPoint.X, maxPoint.Y); //minx, maxy

            LineSegment2d line1 = new LineSegment2d(secondPoint2d, maxPoint2d);
            LineSegment2d line2 = new LineSegment2d(minPoint2d, thirdPoint2d);

            // Components are rounded to five decimals so small numeric noise counts as zero. Zero
            // X means a move along world Y: the window's bottom edge, then its top edge, is
            // crossed with the rectangle's vertical edges, and the first hit wins.
            bool x = Math.Round(moveVectorUCS.TransformBy(BlockMatrix).X, 5) == 0;
            bool y = Math.Round(moveVectorUCS.TransformBy(BlockMatrix).Y, 5) == 0;

            Point2d[] tempPoints;
            if (x)
            {
                LineSegment2d selectionLine = new LineSegment2d(sw.MIN, new Point2d(sw.MAX.X, sw.MIN.Y));
                tempPoints = selectionLine.IntersectWith(line1);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                tempPoints = selectionLine.IntersectWith(line2);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                LineSegment2d selectionLine2 = new LineSegment2d(new Point2d(sw.MIN.X, sw.MAX.Y), sw.MAX);
                tempPoints = selectionLine2.IntersectWith(line1);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                tempPoints = selectionLine2.IntersectWith(line2);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }
            }

            // Zero Y means a move along world X: the rectangle's top and bottom edges are crossed
            // with the window's left edge, then its right edge. A zero vector meets both tests,
            // and the X branch is tried first.
            if (y)
            {
                line1 = new LineSegment2d(maxPoint2d, thirdPoint2d);
                line2 = new LineSegment2d(minPoint2d, secondPoint2d);
                LineSegment2d selectionLine = new LineSegment2d(sw.MIN, new Point2d(sw.MIN.X, sw.MAX.Y));
                tempPoints = selectionLine.IntersectWith(line1);

                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                tempPoints = selectionLine.IntersectWith(line2);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                LineSegment2d selectionLine2 = new LineSegment2d(new Point2d(sw.MAX.X, sw.MIN.Y), sw.MAX);
                tempPoints = selectionLine2.IntersectWith(line1);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }

                tempPoints = selectionLine2.IntersectWith(line2);
                if (tempPoints != null)
                {
                    return new Point3d(tempPoints[0].X, tempPoints[0].Y, 0);
                }
            }

            // Reached when nothing intersects or when the move has both X and Y nonzero.
            return Point3d.Origin;
        }

        /// <summary>
        /// Decides whether the move lengthens the timber by choosing a pair of points along the
        /// stretched direction. If the one inside the window gets closer to the other after moving,
        /// the result is false. Example: P1 (0,0,0), P2 (100,0,0) with P2 selected: a move of
        /// (−20,0,0) leaves 80 &lt; 100, so false; (+20,0,0) leaves 120, so true.
        /// </summary>
        private bool IsItExtending(SelectionWindow sw, Vector3d moveVector, bool parallel, bool perpendicular)
        {
            bool extending = true;

            Point3d pointEnd = Point3d.Origin;
            Point3d reference = Point3d.Origin;

            Point3d swpoint1 = new Point3d(0, -(H / 2), 0).TransformBy(BlockMatrix);
            Point3d swpoint2 = new Point3d(0, H / 2, 0).TransformBy(BlockMatrix);
            Point3d swpoint3 = new Point3d(0, -(H / 2), Length).TransformBy(BlockMatrix);
            Point3d swpoint4 = new Point3d(0, H / 2, Length).TransformBy(BlockMatrix);

            // An axis move uses P1 and P2 when either is selected. Otherwise it uses a corner pair
            // along one long side, and the second side overrides the first if both apply.
            if (parallel)
            {
                if (sw.IsInside(P1) || sw.IsInside(P2))
                {
                    pointEnd = P1;
                    reference = P2;
                }
                else
                {
                    if (sw.IsInside(swpoint1) || sw.IsInside(swpoint3))
                    {
                        pointEnd = swpoint1;
                        reference = swpoint3;
                    }

                    if (sw.IsInside(swpoint2) || sw.IsInside(swpoint4))
                    {
                        pointEnd = swpoint2;
                        reference = swpoint4;
                    }
                }
            }

            // A sideways move uses the two corners across one end; the far end overrides the start
            // end if both apply.
            if (perpendicular)
            {
                if (sw.IsInside(swpoint1) || sw.IsInside(swpoint2))
                {
                    pointEnd = swpoint1;
                    reference = swpoint2;
                }

                if (sw.IsInside(swpoint3) || sw.IsInside(swpoint4))
                {
                    pointEnd = swpoint3;
                    reference = swpoint4;
                }
            }

            // If point2 is inside and it is approaching timber
            if (sw.IsInside(pointEnd))
            {
                double distance = pointEnd.DistanceTo(reference);
                Point3d newPos = pointEnd.Add(moveVector);
                if (newPos.DistanceTo(reference) < distance)
                {
                    extending = false;
                }
            }

            // Both checks can run, and either can make the result false. If no pair was chosen,
            // both points stay at the origin, the distance is zero and the result stays true.
            if (sw.IsInside(reference))
            {
                double distance = pointEnd.DistanceTo(reference);
                Point3d newPos = reference.Add(moveVector);
                if (newPos.DistanceTo(pointEnd) < distance)
                {
                    extending = false;
                }
            }

            return extending;
        }

        #endregion

        #endregion
    }
}
