// Stand-in for the CAD host's native acedTrans (the host cannot be had here): the native
// library of native/acstub.c forwards each call to the handler set here, which transforms the
// point between the world (0), the current user coordinate system (1) and the view (2, 3, as
// the editor's current view has it); a point value names an extrusion direction, whose plane
// is taken by the arbitrary axis rule. A ResultBuffer's UnmanagedObject leads back to it.
using System;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    internal static class Interop
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int Trans(IntPtr point, IntPtr from, IntPtr to, int disp, IntPtr result);

        [DllImport("acad.exe", CallingConvention = CallingConvention.Cdecl, EntryPoint = "acstub_set_trans")]
        private static extern void SetInAcad(Trans handler);

        [DllImport("acCore.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "acstub_set_trans")]
        private static extern void SetInAcCore(Trans handler);

        private static Trans handler;

        /// <summary>Hands the handler to the native library under both its names, once.</summary>
        internal static void Register()
        {
            if (handler != null) return;
            handler = Transform;
            try { SetInAcad(handler); SetInAcCore(handler); }
            catch (DllNotFoundException) { }
        }

        /// <summary>From the named coordinate system to the world's.</summary>
        private static Matrix3d ToWorld(ResultBuffer rb)
        {
            TypedValue v = rb.AsArray()[0];
            if (v.Value is Point3d p) return Matrix3d.PlaneToWorld(new Vector3d(p.X, p.Y, p.Z));
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            switch (Convert.ToInt32(v.Value))
            {
                case 1: return ed.CurrentUserCoordinateSystem;
                case 2:
                case 3:
                    ViewTableRecord view = ed.GetCurrentView();
                    return Matrix3d.Displacement(view.Target - Point3d.Origin) * Matrix3d.PlaneToWorld(view.ViewDirection)
                        * Matrix3d.Rotation(-view.ViewTwist, Vector3d.ZAxis, Point3d.Origin);
                default: return Matrix3d.Identity;
            }
        }

        private static int Transform(IntPtr point, IntPtr from, IntPtr to, int disp, IntPtr result)
        {
            var p = new double[3];
            Marshal.Copy(point, p, 0, 3);
            var source = (ResultBuffer)GCHandle.FromIntPtr(from).Target;
            var target = (ResultBuffer)GCHandle.FromIntPtr(to).Target;
            Matrix3d m = ToWorld(target).Inverse() * ToWorld(source);
            double[] r = m.Apply(p[0], p[1], p[2], disp != 0 ? 0 : 1);
            Marshal.Copy(r, 0, result, 3);
            return 5100;
        }
    }
}
