/*
 * Edits the single timber solid inside the block that TimberId references: it can extend the solid
 * up to a plane, square off one end, trim it or split it along a vertical surface swept from a
 * polyline, and gather face corner points into BrepHelper objects. Each edit opens a transaction
 * and passes the block record through CloneBTR. It then edits the first Solid3d it finds and
 * usually finishes with MoveP1Z. The transaction is committed in finally even after a swallowed
 * exception, and ModifyEnded is raised afterwards. Input planes and surfaces are passed through
 * ConvertToUCS before they reach the solid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

using GlobalTools = FendaTix.AutoCAD.Tools.GlobalTools;
using FENDATIX.WoodTimber.Tools;
using FendaTix.AutoCAD.Tools;
using AcadException = Autodesk.AutoCAD.Runtime.Exception;
using Surface = Autodesk.AutoCAD.DatabaseServices.Surface;

namespace FENDATIX.WoodTimber
{
    public partial class Timber
    {
        /// <summary>
        /// Builds one BrepHelper per face of workSolid from the distinct start and end points of
        /// that face's contour curves. A point that sw reports inside the selection is first
        /// shifted by moveVector, and every point is then mapped through inverseMatrix. The ref
        /// parameters are only read. A face whose contour processing throws adds nothing, so
        /// surfaces can end up with fewer entries than the solid has faces.
        /// </summary>
        private static void PreparePointsFromBrep(ref Vector3d moveVector, Solid3d workSolid, SelectionWindow sw, List<BrepHelper> surfaces, ref Matrix3d inverseMatrix)
        {
            using (var brep = new Autodesk.AutoCAD.BoundaryRepresentation.Brep(workSolid))
            {
                using (var fs = brep.Faces.GetEnumerator())
                {
                    while(fs.MoveNext())
                    {
                        var f = fs.Current;
                        var bb = f.BoundBlock;
                        // The cast sits outside the try, so a face whose surface is not an
                        // ExternalBoundedSurface throws out of the whole method instead of being
                        // skipped.
                        var eface = (ExternalBoundedSurface)f.Surface;
                        // получаем контура
                        try
                        {
                            var contours = eface.GetContours();
                            // Holds this face's corners in the inverse-matrix frame; the inner
                            // Contains checks keep a vertex shared by two edges from being stored
                            // twice.
                            var kantpts = new Point3dCollection();
                            foreach (var cb in contours)
                            {
                                var crv = cb.Contour;
                                foreach (Entity3d curv in crv.GetCurve3ds())
                                {
                                    if (curv is ExternalCurve3d curve)
                                    {
                                        // Собираем точки, пересечение
                                        if (curve.HasStartPoint)
                                        {
                                            if (!kantpts.Contains(curve.StartPoint))
                                            {
                                                Point3d pt;
                                                // если точка в выделении - перемещаем ее по вектору движения, чтобы ответить на вопрос об инциденции вне
                                                if (sw.IsInside(curve.StartPoint))
                                                {
                                                    var movedStPt = curve.StartPoint;
                                                    movedStPt = movedStPt.Add(moveVector);
                                                    // Example: a start point (100,0,0) inside the window
                                                    // with moveVector (50,0,0) is stored as (150,0,0)
                                                    // mapped through inverseMatrix.
                                                    pt = movedStPt.TransformBy(inverseMatrix);
                                                    if (!kantpts.Contains(pt))
                                                    {
                                                        kantpts.Add(pt);
                                                    }
                                                }
                                                else
                                                {
                                                    var stPt = curve.StartPoint;
                                                    pt = stPt.TransformBy(inverseMatrix);
                                                    if (!kantpts.Contains(pt))
                                                    {
                                                        kantpts.Add(pt);
                                                    }
                                                }
                                            }
                                        }
                                        // End points follow the same rules as start points, so a
                                        // closed loop of edges still contributes each corner only
                                        // once.
                                        if (curve.HasEndPoint)
                                        {
                                            if (!kantpts.Contains(curve.EndPoint))
                                            {
                                                Point3d pt;
                                                // если точка в выделении - перемещаем ее по вектору движения, чтобы ответить на вопрос об инциденции вне
                                                if (sw.IsInside(curve.EndPoint))
                                                {
                                                    var movedStPt = curve.EndPoint;
                                                    movedStPt = movedStPt.Add(moveVector);
                                                    pt = movedStPt.TransformBy(inverseMatrix);
                                                    if (!kantpts.Contains(pt))
                                                    {
                                                        kantpts.Add(pt);
                                                    }
                                                }
                                                else
                                                {
                                                    var stPt = curve.EndPoint;
                                                    pt = stPt.TransformBy(inverseMatrix);
                                                    if (!kantpts.Contains(pt))
                                                    {
                                                        kantpts.Add(pt);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Curves and contour objects are disposed as soon as their
                                    // points are read.
                                    curv.Dispose();
                                }
                                cb.Dispose();
                            }
                            bb.TransformBy(inverseMatrix);
                            // A face whose contours hold no curve with end points still adds a
                            // BrepHelper, built from an empty collection.
                            surfaces.Add(new BrepHelper(kantpts));
                            f.Dispose();
                        }
                        catch { }
                    }
                }
                brep.Dispose();
            }
        }


        #region extend, trim, break....ENDED TO DIR(8)
        /// <summary>
        /// Builds a vertical plane through the polyline's first segment; its axes are the segment
        /// direction and the direction from vertex 0 up to Z = 10. Only vertices 0 and 1 matter.
        /// The plane is converted with ConvertToUCS, used, and then disposed.
        /// </summary>
        public void Extend(Polyline pl)
        {
            var point1 = pl.GetPoint3dAt(0);
            var point2 = pl.GetPoint3dAt(1);
            var plane = new Plane(point1, point1.GetVectorTo(point2), point1.GetVectorTo(new Point3d(point1.X, point1.Y, 10)));
            ExtendToUCSPlane((Plane)ConvertToUCS(plane));
            plane.Dispose();
        }
        /// <summary>
        /// The caller's plane is disposed here, so it must not be used after this call.
        /// </summary>
        public void Extend(Plane plane)
        {
            ExtendToUCSPlane((Plane)ConvertToUCS(plane));
            plane.Dispose();
        }

        /// <summary>
        /// Lengthens the timber up to extplane and cuts it there. A region from GetRegionForExtend
        /// is extruded into a slab, the slab is united with the solid, and the result is sliced by
        /// the plane. The timber is treated as running along local Z from 0 to Length. Exceptions
        /// are swallowed, but the commit in finally keeps any edits made before a failure, and
        /// extplane is disposed at the end.
        /// </summary>
        public void ExtendToUCSPlane(Plane extplane)//WORK ONLY IN UCS
        {
            using (var tr = GlobalTools.NewTrans())
            {
                var stack = new System.Collections.Generic.Stack<IDisposable>();
                try
                {
                    // Получаем данные о бруске
                    var bref = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite);
                    var btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForRead);
                    btr = CloneBTR(btr, tr, bref);
                    Solid3d timber = null;
                    stack.Push(timber);
                    // Only the first Solid3d in the cloned record is edited; if there is none,
                    // timber stays null and the later calls throw into the catch.
                    foreach (var eId in btr)
                    {
                        var curEnt = (Entity)tr.GetObject(eId, OpenMode.ForWrite);
                        if (curEnt is Solid3d solid)
                        {
                            timber = solid;
                            break;
                        }
                    }
                    // вычисляем с какой стороны надо расширять линию
                    var disttostart = extplane.DistanceTo(Point3d.Origin);
                    var pop = Point3d.Origin;
                    var vec = Vector3d.ZAxis;
                    // tostart is true when the plane is at least as close to the Z = 0 end as to
                    // the Z = Length end, and a tie counts as the start. Example: Length 3000 with
                    // a plane crossing the axis at Z = -200 gives distances 200 and 3200, so true.
                    var tostart = (disttostart <= extplane.DistanceTo(pop.Add(vec.MultiplyBy(Length))));
                    // создаем диалог регионов для сильсинга бруска
                    var extReg = GetRegionForExtend(timber, tostart);
                    stack.Push(extReg);
                    // -- ----------------------
                    var extSolid = new Solid3d();
                    stack.Push(extSolid);
                    // определяем ориентацию распиловочной плоскости в нашем тквердом теле 
                    var convpoints = extplane.ClosestPointToLinearEntity(new LineSegment3d(new Point3d(0, 0, 0), new Point3d(0, 0, Length)));
                    // cpoint is the Z of the plane point closest to the timber axis segment; index
                    // 0 is the point on the plane.
                    var cpoint = convpoints[0].Z;
                    // A normal whose Z is zero or negative counts as -1.
                    var dirFabBase = (extplane.Normal.Z > 0) ? 1 : -1;
                    // определеям смысл операции, в зависимости от этого меняется запас extrude ---------
                    if (dirFabBase == 1)
                    {
                        if (cpoint < 0)
                            cpoint = -10000;
                        else if (cpoint < Length)
                            cpoint = -10000;
                    }
                    else if (dirFabBase == -1)
                    {
                        if (cpoint < Length)
                            cpoint = 10000;
                        else if (cpoint >= Length)
                            cpoint = 10000;
                    }
                    // -------------------
                    extSolid.Extrude(extReg, cpoint, 0);
                    timber.BooleanOperation(BooleanOperationType.BoolUnite, extSolid);

                    // Slicing after the union cuts off the surplus slab, so the new end lies on
                    // extplane.
                    timber.Slice(extplane);

                    // MoveP1Z is reached only when every earlier step has succeeded.
                    MoveP1Z(bref, timber);
                }
                catch (System.Runtime.InteropServices.SEHException)
                {
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // Objects pushed on the stack are disposed before the commit.
                    GlobalTools.DisposeDBObjects(stack);
                    tr.Commit();
                    tr.Dispose();
                }
            }
            // Raised after the transaction closes, whether or not the edit succeeded.
            ModifyEnded?.Invoke(this, new EventArgs());
            extplane.Dispose();
        }
        

        /// <summary>
        /// Squares off one end of the timber. sidept picks the end, the brep vertices give the
        /// deepest Z that end reaches toward the middle, and a plane perpendicular to Z at that
        /// depth slices off everything beyond it. Errors are swallowed, while the commit and
        /// ModifyEnded still happen.
        /// </summary>
        public void OrthoEnd(Point3d sidept)
        {
            using (var tr = GlobalTools.NewTrans())
            {
                var stack = new System.Collections.Generic.Stack<IDisposable>();
                try
                {
                    // Получаем данные о бруске
                    var bref = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite);
                    var btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForRead);
                    btr = CloneBTR(btr, tr, bref);
                    Solid3d timber = null;
                    stack.Push(timber);
                    foreach (var eId in btr)
                    {
                        var curEnt = (Entity)tr.GetObject(eId, OpenMode.ForWrite);
                        if (curEnt is Solid3d solid)
                        {
                            timber = solid;
                            break;
                        }
                    }

                    // РАСПИЛ ПРЯМОГО СРЕЗА ---------------------------------------------------
                    // проверяем с какой торцевой стороны пользователь хочет срезать брус 
                    double centroid = (timber.GeometricExtents.MaxPoint.Z) / 2;
                    double extended;
                    bool extB = false;
                    if (sidept.Z > centroid)
                        extended = timber.GeometricExtents.MaxPoint.Z;
                    else
                    {
                        extended = timber.GeometricExtents.MinPoint.Z;
                        extB = true;
                    }
                    // проверяем вершины на предмет отличия от габарита
                    using (var brep = new Autodesk.AutoCAD.BoundaryRepresentation.Brep(timber))
                    {
                        using (var vert = brep.Vertices.GetEnumerator())
                        {
                            // Example: for a timber from Z 0 to 3000 whose lower end is mitred
                            // with vertices at Z 0 and 40, the loop ends with extended = 40.
                            // Vertices in the other half fail the centroid test and are ignored.
                            while(vert.MoveNext())
                            {
                                var bvert = vert.Current;
                                var pt = bvert.Point;
                                if (extB)
                                {
                                    if (pt.Z > extended && pt.Z < centroid)
                                        extended = pt.Z;
                                }
                                else
                                {
                                    if (pt.Z < extended && pt.Z > centroid)
                                        extended = pt.Z;
                                }
                                // Each vertex and the brep are pushed so that finally disposes
                                // them.
                                stack.Push(bvert);
                            }
                        }
                        stack.Push(brep);
                    }

                    // убираем выступы за предели габарита ---------------------------------------------------
                    Plane torcePlane = null;
                    stack.Push(torcePlane);
                    // порезы, которые вызывают исключение, если срез по габаритам, происходит за территорией твердого тела
                    if (extB) // от максимума до минимума
                    {
                        if (extended.IsBigger(timber.GeometricExtents.MinPoint.Z))
                            torcePlane = new Plane(new Point3d(0, 0, extended), new Vector3d(0, 0, 1));
                    }
                    else if (timber.GeometricExtents.MaxPoint.Z.IsBigger(extended))
                        torcePlane = new Plane(new Point3d(0, 0, extended), new Vector3d(0, 0, -1));
                    if (!ReferenceEquals(torcePlane, null))
                    {
                        timber.Slice(torcePlane);
                        MoveP1Z(bref, timber);
                    }
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    GlobalTools.DisposeDBObjects(stack);
                    tr.Commit();
                    tr.Dispose();
                }
            }
            ModifyEnded?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Cuts the timber with a vertical surface swept from the polyline and removes the piece on
        /// the picked side. After the slice, the remaining piece is tested against the pick point.
        /// If the point lies inside that piece's bounding box, a full backup copy replaces it and
        /// has the piece subtracted, leaving the opposite side. An AutoCAD exception while building
        /// the surfaces skips the edit, the event and the disposals.
        /// </summary>
        public void Trim(Polyline pl, Point3d selpoint)
        {
            try
            {
                var plp = new Profile3d(pl);
                var dirDw = Vector3d.ZAxis.Negate();
                var plsurfacedown = Surface.CreateExtrudedSurface(plp, dirDw.MultiplyBy(10000), new SweepOptions());
                var dirUp = Vector3d.ZAxis;
                var plsurfaceup = Surface.CreateExtrudedSurface(plp, dirUp.MultiplyBy(10000), new SweepOptions());
                // Joining the downward and upward sweeps gives one surface through the profile
                // from Z -10000 to 10000, tall enough to cross any timber within that range.
                var intersectSurface = plsurfacedown.BooleanUnion(plsurfaceup);
                using (var tr = GlobalTools.NewTrans())
                {
                    // Получаем данные о бруске
                    var bref = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite);
                    var btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForWrite);
                    btr = CloneBTR(btr, tr, bref);
                    // The reference is repointed to the cloned record so the edit lands on that
                    // copy.
                    bref.BlockTableRecord = btr.ObjectId;
                    // proccess solid3d
                    Solid3d timber = null;
                    foreach (var eId in btr)
                    {
                        var curEnt = (Entity)tr.GetObject(eId, OpenMode.ForWrite);
                        if (curEnt is Solid3d solid)
                        {
                            timber = solid;
                            break;
                        }
                    }
                    // перемещаем точку инсертации - весь расчет только относительно её, сегмент выделения должен находиться внутри Solid3d
                    var ipoint = selpoint.TransformBy(ReferenceMatrix.Inverse());
                    // Clamping matters because the later test uses a bounding box; without it, a
                    // pick past the end of the timber would lie outside both pieces.
                    ipoint = MovePointToSolid(timber, ipoint);
                    // перемещения
                    var timberBackup = (Solid3d)timber.Clone();//бекап для исключения
                    try
                    {
                        try
                        {
                            timber.Slice((Surface)ConvertToUCS(intersectSurface));
                            if (!timber.IsNull)
                            {
                                var bb = (Extents3d)timber.Bounds;
                                // The test uses only the bounding box, compared through the
                                // tolerance helpers, and the point counts as outside when it falls
                                // beyond the box on any axis. Example: a remaining piece spanning
                                // Z 0..1500 with a clamped pick at Z 2800 is outside, so the
                                // sliced solid is kept.
                                if (!bb.MaxPoint.X.IsBiggerOrSame(ipoint.X)
                                    || !bb.MinPoint.X.IsSmallerOrSame(ipoint.X)
                                    || !bb.MaxPoint.Y.IsBiggerOrSame(ipoint.Y)
                                    || !bb.MinPoint.Y.IsSmallerOrSame(ipoint.Y)
                                    || !bb.MaxPoint.Z.IsBiggerOrSame(ipoint.Z)
                                    || !bb.MinPoint.Z.IsSmallerOrSame(ipoint.Z))
                                {
                                    MoveP1Z(bref, timber);
                                }
                                else
                                {
                                    btr.AppendEntity(timberBackup);
                                    tr.AddNewlyCreatedDBObject(timberBackup, true);
                                    // Subtracting the remaining piece from the full copy leaves
                                    // the other side of the cut, so the side holding the pick is
                                    // the one removed.
                                    timberBackup.BooleanOperation(BooleanOperationType.BoolSubtract, timber);
                                    timber.Erase();
                                    MoveP1Z(bref, timberBackup);
                                }
                            }
                            else
                            {
                                // When slicing removed everything, the untouched copy replaces the
                                // timber, so the shape is unchanged.
                                btr.AppendEntity(timberBackup);
                                tr.AddNewlyCreatedDBObject(timberBackup, true);
                                timber.Erase();
                            }
                        }
                        catch
                        {
                        }
                    }
                    catch (AcadException)
                    {
                    }
                    finally
                    {
                        // The commit runs even when slicing threw, so the cloned block record is
                        // kept.
                        tr.Commit();
                        tr.Dispose();
                        timberBackup.Dispose();
                        timber.Dispose();
                    }
                }
                ModifyEnded?.Invoke(this, new EventArgs());
                plsurfacedown.Dispose();
                plsurfaceup.Dispose();
                intersectSurface.Dispose();
                plp.Dispose();
            }
            catch (AcadException)
            {
            }
        }

        /// <summary>
        /// Splits the timber in two along the same swept surface that Trim uses. The sliced solid
        /// keeps one piece, and a copy of the whole timber, taken before the slice and appended to
        /// the record, has that piece subtracted, so the record ends up holding both pieces. A
        /// failed slice shows a message box and leaves the copy out of the record. MoveP1Z is not
        /// called here.
        /// </summary>
        public void Break(Polyline pl)
        {
            try
            {
                var plp = new Profile3d(pl);
                var plp2 = plp;
                var dirDw = Vector3d.ZAxis;
                dirDw = dirDw.Negate();
                // plp2 refers to the same profile object as plp, so both sweeps start from the
                // same curve.
                var plsurfacedown = Surface.CreateExtrudedSurface(plp2, dirDw.MultiplyBy(10000), new SweepOptions());
                var plsurfaceup = Surface.CreateExtrudedSurface(plp, Vector3d.ZAxis.MultiplyBy(10000), new SweepOptions());
                var intersectSurface = plsurfacedown.BooleanUnion(plsurfaceup);
                using (var tr = GlobalTools.NewTrans())
                {
                    // Получаем данные о бруске
                    var bref = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite);
                    var btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForWrite);
                    btr = CloneBTR(btr, tr, bref);
                    bref.BlockTableRecord = btr.ObjectId;
                    // proccess solid3d
                    Solid3d timber = null;
                    foreach (var eId in btr)
                    {
                        var curEnt = (Entity)tr.GetObject(eId, OpenMode.ForWrite);
                        if (curEnt is Solid3d solid)
                        {
                            timber = solid;
                            break;
                        }
                    }
                    var timber1 = (Solid3d)timber.Clone();
                    Solid3d timber2 = null;
                    try
                    {
                        try
                        {
                            timber.Slice((Surface)ConvertToUCS(intersectSurface));
                            // timber2 is a detached copy of the sliced piece, used only as the
                            // subtraction tool so that timber itself stays in the record.
                            timber2 = (Solid3d)timber.Clone();
                            btr.AppendEntity(timber1);
                            tr.AddNewlyCreatedDBObject(timber1, true);
                            timber1.BooleanOperation(BooleanOperationType.BoolSubtract, timber2);
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Exception Break: solid.Slice(surface)");
                        }
                    }
                    catch (System.Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("Exception Break: " + e.Message + "\n" + e.StackTrace);
                    }
                    finally
                    {
                        tr.Commit();
                        tr.Dispose();
                        // timber2 is still null when the slice threw.
                        timber2?.Dispose();
                        timber1.Dispose();
                        timber.Dispose();
                    }
                }
                ModifyEnded?.Invoke(this, new EventArgs());
                plsurfacedown.Dispose();
                plsurfaceup.Dispose();
                intersectSurface.Dispose();
                plp.Dispose();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Перемещаем точку на ближайшей границе твердого тела s
        /// </summary>
        /// <param name="s"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private Point3d MovePointToSolid(Solid3d s, Point3d p)
        {
            // Each coordinate is clamped to the solid's bounding box independently, so the result
            // is the nearest box point, which is not necessarily on the solid's surface.
            var bounds = (Extents3d)s.Bounds;
            var x = CountValueForMove(p.X, bounds.MinPoint.X, bounds.MaxPoint.X);
            var y = CountValueForMove(p.Y, bounds.MinPoint.Y, bounds.MaxPoint.Y);
            var z = CountValueForMove(p.Z, bounds.MinPoint.Z, bounds.MaxPoint.Z);
            return new Point3d(x, y, z);
        }

        /// <summary>
        /// Returns pointValue when it lies in [boundmin, boundmax], otherwise the nearer bound.
        /// Example: 120 with bounds 0..100 gives 100, and -5 gives 0; if both distances are equal,
        /// boundmin is returned.
        /// </summary>
        private static double CountValueForMove(double pointValue, double boundmin, double boundmax)
        {
            if (pointValue >= boundmin
                && pointValue <= boundmax)
                return pointValue;
            if (Math.Abs(boundmax - pointValue) < Math.Abs(boundmin - pointValue))
                return boundmax;
            return boundmin;
        }

        /// <summary>
        /// Converts the plane with ConvertToUCS, hands it to TrimByUCSPlane, and then disposes the
        /// caller's plane.
        /// </summary>
        public void Trim(Plane plane)
        {
            TrimByUCSPlane((Plane)ConvertToUCS(plane));
            plane.Dispose();
        }

        /// <summary>
        /// Slices the first solid of the cloned record with a surface already in UCS coordinates,
        /// after repointing the reference to the clone. A failed slice is ignored, and MoveP1Z
        /// still runs on the solid as it stands. The solid is disposed before the commit, and
        /// ModifyEnded fires afterwards.
        /// </summary>
        private void TrimByUCSSurface(Surface surface)
        {
            using (var tr = GlobalTools.NewTrans())
            {
                try
                {
                    // Получаем данные о бруске
                    var bref = (BlockReference)tr.GetObject(TimberId, OpenMode.ForWrite);
                    var btr = (BlockTableRecord)tr.GetObject(bref.BlockTableRecord, OpenMode.ForRead);
                    btr = CloneBTR(btr, tr, bref);
                    bref.BlockTableRecord = btr.ObjectId;
                    Solid3d timber = null;
                    foreach (var eId in btr)
                    {
                        var curEnt = (Entity)tr.GetObject(eId, OpenMode.ForWrite);
                        if (curEnt is Solid3d solid)
                        {
                            timber = solid;
                            break;
                        }
                    }
                    try
                    {
                        timber.Slice(surface, true);
                    }
                    catch { }

                    MoveP1Z(bref, timber);
                    timber.Dispose();
                }
                catch (System.Exception)
                {
                }
                finally
                {
                    tr.Commit();
                    tr.Dispose();
                }
            }
            ModifyEnded?.Invoke(this, new EventArgs());
        }

        #endregion
    }
}
