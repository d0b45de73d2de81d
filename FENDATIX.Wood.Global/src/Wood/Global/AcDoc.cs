/*
 * Static AutoCAD helpers that fetch model space or the active space's block table record, create
 * or reuse a layout by name, switch the current layout, and zoom the current view to a world-space
 * box. The space and layout getters open objects only through the caller's transaction, so the
 * caller commits it and must use the returned records while it is open. ZoomToWindow starts and
 * commits its own transaction.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.GraphicsSystem;
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.Global
{
    public class AcDoc
    {
        /// <summary>
        /// Opens model space for writing. The same mode is passed on, so the block table is opened
        /// ForWrite as well.
        /// </summary>
        public static BlockTableRecord GetModelSpace(Transaction tr)
        {
            return GetModelSpace(tr, OpenMode.ForWrite);
        }

        public static BlockTableRecord GetModelSpace(Transaction tr, OpenMode mode)
        {
            // The block table is opened with the requested mode and then indexed by the standard
            // model space name to get the record id.
            BlockTable bt = (BlockTable)tr.GetObject(Globals.Db.BlockTableId, mode);
            return (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace], mode);
        }

        public static BlockTableRecord GetActiveSpace(Transaction tr)
        {
            return GetActiveSpace(tr, OpenMode.ForWrite);
        }

        /// <summary>
        /// Opens the record named by Globals.Db.CurrentSpaceId. The block table opened first is not
        /// used in the returned path.
        /// </summary>
        public static BlockTableRecord GetActiveSpace(Transaction tr, OpenMode mode)
        {
            BlockTable bt = (BlockTable)tr.GetObject(Globals.Db.BlockTableId, mode);
            
            if(!Globals.Db.CurrentSpaceId.IsNull)
                return (BlockTableRecord)tr.GetObject(Globals.Db.CurrentSpaceId, mode);
            else
            {
                // When CurrentSpaceId is null, the current layout named by LayoutManager is opened
                // and its own block table record is returned instead.
                LayoutManager lm = LayoutManager.Current;
                ObjectId id = lm.GetLayoutId(lm.CurrentLayout);
                Layout lyt = (Layout)tr.GetObject(id, mode);

                return (BlockTableRecord)tr.GetObject(lyt.BlockTableRecordId, mode);
            }
        }

        /// <summary>
        /// Returns the layout with this name, creating it if needed. The result is always opened
        /// ForWrite through tr.
        /// </summary>
        public static Layout AddLayout(Transaction tr, OpenMode mode, string layoutName)
        {
            LayoutManager lm = LayoutManager.Current;
            ObjectId idLayout = new ObjectId();
            Layout lyt = new Layout();
            try
            {
                idLayout = lm.CreateLayout(layoutName);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception Ex)
            {
                // An existing layout is detected by the exception's message text, so a duplicate
                // name yields the existing layout. Any other AutoCAD error is rethrown.
                if (Ex.Message == "eDuplicateKey")
                    idLayout = lm.GetLayoutId(layoutName);
                else
                    throw Ex;
            }
            finally
            {
                // This runs in finally, so it opens whichever id the try or catch produced.
                lyt = (Layout)tr.GetObject(idLayout, OpenMode.ForWrite);
            }

            return lyt;
        }

        public static void SetLayoutCurrent(Layout layoutObj)
        {
            // Only the layout's name is used. Switching goes through LayoutManager by name.
            LayoutManager.Current.CurrentLayout = layoutObj.LayoutName;
        }

        public static void SetLayoutCurrent(string layoutname)
        {
            LayoutManager.Current.CurrentLayout = layoutname;
        }

        public static string GetCurrentLayout()
        {
            return LayoutManager.Current.CurrentLayout;
        }

        /// <summary>
        /// minPoint and maxPoint are world coordinates. They are turned into the view's display
        /// coordinates because CenterPoint, Width and Height are measured there.
        /// </summary>
        public static void ZoomToWindow(Point3d minPoint, Point3d maxPoint)
        {
            Document doc = Globals.Ed.Document;
            Editor ed = Globals.Ed;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                using (ViewTableRecord view = ed.GetCurrentView())
                {
                    // This is the rotation from the view plane, whose normal is ViewDirection, to
                    // world axes.
                    Matrix3d UCSMatrix = Matrix3d.PlaneToWorld(view.ViewDirection);

                    // Moving to Target and then undoing the twist about ViewDirection completes
                    // the mapping from display coordinates to world.
                    UCSMatrix = Matrix3d.Displacement(view.Target - Point3d.Origin) * UCSMatrix;
                    UCSMatrix = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * UCSMatrix;
                    
                    // The inverse maps world points into display coordinates. Their X and Y then
                    // lie in the plane of the view.
                    UCSMatrix = UCSMatrix.Inverse();

                    minPoint = minPoint.TransformBy(UCSMatrix);
                    maxPoint = maxPoint.TransformBy(UCSMatrix);

                    // The current view's aspect ratio is kept so the new window fills the screen
                    // without distortion.
                    double winRatio = view.Width / view.Height;

                    double viewHeight = maxPoint.Y - minPoint.Y;
                    double viewWidth = maxPoint.X - minPoint.X;
                    // Doubling leaves a margin around the box. For example, a 10 by 4 box becomes
                    // 20 by 8.
                    viewWidth *= 2;
                    viewHeight *= 2;

                    // The window ratio is kept by enlarging whichever side is too small. The
                    // computed height and width are assigned to the view along with the
                    // centre.
                    if (viewWidth > (viewHeight * winRatio))
                        viewHeight = viewWidth / winRatio;

                    // The centre is the midpoint of the box in display coordinates.
                    Point2d newCentre = new Point2d(
                                        (maxPoint.X + minPoint.X) / 2.0,
                                        (maxPoint.Y + minPoint.Y) / 2.0);

                    view.CenterPoint = newCentre;
                    view.Height = viewHeight;
                    // Width always follows from height and ratio. With ratio 2 and a doubled box
                    // of 20 by 8, 20 > 16, so height becomes 10 and width 20. For 10 by 8, height
                    // stays 8 and width becomes 16.
                    view.Width = viewHeight * winRatio;
                    ed.SetCurrentView(view);
                }
                tr.Commit();
            }
        }
    }
}
