/*
 * Shared AutoCAD helpers: access to the working database and active editor, document locking and
 * transactions, command-line prompts, and plane angle and offset arithmetic. It also covers
 * coordinate-system transforms through the native acedTrans entry point, disposal of stacks of
 * objects, region comparison, and vertex export as text. The prompts read the active document's
 * editor while Db follows the working database, so the two can refer to different drawings when
 * those differ. The point and double prompts turn any non-OK status into an exception, so callers
 * that expect cancels must catch it.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.WoodTimber.Tools;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace FendaTix.AutoCAD.Tools
{
    public class GlobalTools
    {
        public enum UCSTypes
        {
            WCS,
            UCS,
            DCS,
            PSDCS,
            // The batch plot's names: the world, and the view a plot window is given in.
            World = WCS,
            Block = DCS
        }

        /// <summary>
        /// Both declarations bind the same native acedTrans export, one from acad.exe and one from
        /// acCore.dll; the transforms in this class call only the acCore.dll one.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("acad.exe", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "acedTrans")]
        public static extern int AcedTrans([System.Runtime.InteropServices.In] double[] point, [System.Runtime.InteropServices.In] IntPtr fromRb, [System.Runtime.InteropServices.In] IntPtr toRb, int disp, [System.Runtime.InteropServices.Out] double[] result);

        [System.Runtime.InteropServices.DllImport("acCore.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "acedTrans")]
        private static extern int acedTrans([System.Runtime.InteropServices.In] double[] point, [System.Runtime.InteropServices.In] IntPtr fromRb, [System.Runtime.InteropServices.In] IntPtr toRb, int disp, [System.Runtime.InteropServices.Out] double[] result);

        public static Database Db => HostApplicationServices.WorkingDatabase;

        public static Editor Ed => Application.DocumentManager.MdiActiveDocument.Editor;

        /// <summary>
        /// The returned lock must be disposed by the caller to release the active document.
        /// </summary>
        public static DocumentLock Lock()
        {
            return Application.DocumentManager.MdiActiveDocument.LockDocument();
        }

        /// <summary>
        /// The transaction runs on Db, the working database, and the caller must commit and dispose
        /// it.
        /// </summary>
        public static Transaction NewTrans()
        {
            return Db.TransactionManager.StartTransaction();
        }

        public static double GetAngle(Point2d start, Point2d end)
        {
            Line val = new Line(new Point3d(start.X, start.Y, 0.0), new Point3d(end.X, end.Y, 0.0));
            // The absolute x-offset over the length gives a reference angle in [0, π/2], which the
            // quadrant then maps to a full angle: from (0,0) to (-1,1) it is π/4 in quadrant 1,
            // giving 3π/4. A point straight to the right returns 2π rather than 0, and equal
            // points give 0/0 and so NaN.
            double val2 = Math.Acos(Math.Abs(end.X - start.X) / val.Length);
            val.Dispose();
            return GetQuadrant(start, end) switch
            {
                0 => val2,
                1 => Math.PI - val2,
                2 => Math.PI + val2,
                3 => Math.PI * 2.0 - val2,
                _ => throw new Exception("Wrong quadrant"),
            };
        }

        /// <summary>
        /// Quadrants are numbered counterclockwise from upper right (0) to lower right (3); a point
        /// level with the base falls into 2 or 3, and one directly above or below falls on the left
        /// side, 1 or 2.
        /// </summary>
        public static int GetQuadrant(Point2d basePoint, Point2d point)
        {
            if (point.Y > basePoint.Y)
            {
                if (point.X > basePoint.X)
                {
                    return 0;
                }

                return 1;
            }

            if (point.X > basePoint.X)
            {
                return 3;
            }

            return 2;
        }

        public static Point3d SelectPoint3d(string text, bool allowNone)
        {
            PromptPointOptions val = new PromptPointOptions(text);
            val.AllowNone = allowNone;
            // Editor.GetPoint returns the picked point in the current UCS.
            PromptPointResult point = Ed.GetPoint(val);
            if (point.Status == PromptStatus.OK)
            {
                return point.Value;
            }

            throw new Exception("Error or user canceled action.");
        }

        public static Point3d SelectPoint3d(string text, bool allowNone, Point3d basepoint)
        {
            PromptPointOptions val = new PromptPointOptions(text);
            val.AllowNone = allowNone;
            // With UseBasePoint set, the prompt draws a rubber-band line from basepoint while the
            // user picks.
            val.BasePoint = basepoint;
            val.UseBasePoint = true;
            PromptPointResult point = Ed.GetPoint(val);
            if (point.Status == PromptStatus.OK)
            {
                return point.Value;
            }

            throw new Exception("Error or user canceled action.");
        }

        public static PromptEntityResult SelectObject(string text, bool allowNone)
        {
            PromptEntityOptions val = new PromptEntityOptions(text);
            val.AllowNone = allowNone;
            // Unlike the other prompts, this returns the raw result, so the caller must check
            // Status itself.
            return Ed.GetEntity(val);
        }

        /// <summary>
        /// A cancel, a None reply under allowNone, or any non-OK status ends in an exception.
        /// </summary>
        public static double GetDoubleFromCmd(string text, bool allowNone)
        {
            PromptDoubleOptions val = new PromptDoubleOptions(text);
            val.AllowNone = allowNone;
            PromptDoubleResult result = Ed.GetDouble(val);
            if (result.Status == PromptStatus.OK)
            {
                return result.Value;
            }

            throw new Exception("Error or user canceled action.");
        }

        public static Point3d MoveInsertPoint(Point3d insPoint, double width, double angle)
        {
            // Whatever the branch, the result works out to insPoint minus width times (cos angle,
            // sin angle), with Z forced to 0: width 2 at angle 0 moves (5,5) to (3,5). The fold
            // and the four sign cases only rebuild that offset from a reference angle.
            double foldedAngle = ((angle < Math.PI / 2.0) ? angle : ((angle < Math.PI) ? (Math.PI - angle) : ((!(angle < 4.71238898038469)) ? (Math.PI * 2.0 - angle) : (angle - Math.PI))));
            double dy = Math.Sin(foldedAngle) * width;
            double dx = Math.Cos(foldedAngle) * width;
            if (angle < Math.PI / 2.0)
            {
                return new Point3d(insPoint.X - dx, insPoint.Y - dy, 0.0);
            }

            if (angle < Math.PI)
            {
                return new Point3d(insPoint.X + dx, insPoint.Y - dy, 0.0);
            }

            if (angle < 4.71238898038469)
            {
                return new Point3d(insPoint.X + dx, insPoint.Y + dy, 0.0);
            }

            return new Point3d(insPoint.X - dx, insPoint.Y + dy, 0.0);
        }

        public static ObjectId GetObjectID(Handle h)
        {
            // The false argument means no id is created when the handle is not found in Db.
            return Db.GetObjectId(false, h, 0);
        }

        public static void DisposeDBObjects(Stack<IDisposable> objects)
        {
            // Items are disposed in pop order, so the last one pushed goes first, and the stack is
            // empty on return. A DBObjectCollection has its members disposed before itself. Any
            // exception skips the rest of that item and is swallowed, and the loop goes on with
            // the next entry.
            while (objects.Count > 0)
            {
                try
                {
                    IDisposable disposable = objects.Pop();
                    if (disposable != null)
                    {
                        if (disposable is DBObjectCollection)
                        {
                            foreach (DBObject item in (DBObjectCollection)disposable)
                            {
                                item.Dispose();
                            }
                        }

                        disposable.Dispose();
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Each system is passed as a Lisp short (code 5003); the enum order WCS=0, UCS=1,
        /// DCS=2, PSDCS=3 is the coordinate-system code passed in, so the enum order must not
        /// change. The return value is ignored, so on failure the result is the origin.
        /// </summary>
        public static Point3d Trans3DPoint(Point3d pt, UCSTypes from, UCSTypes to)
        {
            double[] result = new double[3];
            using (ResultBuffer fromBuffer = new ResultBuffer(new TypedValue((int)Autodesk.AutoCAD.Runtime.LispDataType.Int16, (int)from)))
            {
                using (ResultBuffer toBuffer = new ResultBuffer(new TypedValue((int)Autodesk.AutoCAD.Runtime.LispDataType.Int16, (int)to)))
                {
                    // The disp argument of 0 makes acedTrans treat the array as a point, not a
                    // displacement.
                    acedTrans(pt.ToArray(), fromBuffer.UnmanagedObject, toBuffer.UnmanagedObject, 0, result);
                }
            }

            return new Point3d(result[0], result[1], result[2]);
        }

        public static Point2d Trans2DPoint(Point2d pt, UCSTypes from, UCSTypes to)
        {
            // Z is set to 0 before the transform, and the transformed Z is dropped.
            double[] point = new double[3] { pt.X, pt.Y, 0.0 };
            double[] result = new double[3];
            using (ResultBuffer fromBuffer = new ResultBuffer(new TypedValue((int)Autodesk.AutoCAD.Runtime.LispDataType.Int16, (int)from)))
            {
                using (ResultBuffer toBuffer = new ResultBuffer(new TypedValue((int)Autodesk.AutoCAD.Runtime.LispDataType.Int16, (int)to)))
                {
                    acedTrans(point, fromBuffer.UnmanagedObject, toBuffer.UnmanagedObject, 0, result);
                }
            }

            return new Point2d(result[0], result[1]);
        }

        internal static bool AreRegionsEqual(Region cutOfOriginal, Region cutRegion2)
        {
            bool result = false;
            // Working on clones leaves both inputs untouched by BooleanOperation, which modifies
            // the region it is called on.
            Region region = (Region)cutOfOriginal.Clone();
            Region region2 = (Region)cutRegion2.Clone();
            try
            {
                // Areas are compared first with PointsTools.IsSameValue; only then is the second
                // clone subtracted from the first, and the regions count as equal only when
                // exactly zero area remains. Any exception leaves the result false.
                if (PointsTools.IsSameValue(region.Area, region2.Area))
                {
                    region.BooleanOperation(BooleanOperationType.BoolSubtract, region2);
                    if (region.Area == 0.0)
                    {
                        result = true;
                    }
                }
            }
            catch
            {
            }

            if (region != null)
            {
                region.Dispose();
            }

            if (region2 != null)
            {
                region2.Dispose();
            }

            return result;
        }

        public static string GetPointsToExcel(Polyline pl)
        {
            string text = "";
            int numberOfVertices = pl.NumberOfVertices;
            for (int i = 0; i < numberOfVertices; i++)
            {
                // Each vertex becomes X, a tab, Y and a line break; replacing every period with a
                // comma afterwards turns decimal points into decimal commas, so (1.5, 2) becomes
                // 1,5 then a tab then 2.
                text = text + pl.GetPoint2dAt(i).X + "\t" + pl.GetPoint2dAt(i).Y + "\r\n";
            }

            return text.Replace('.', ',');
        }
    }
}
