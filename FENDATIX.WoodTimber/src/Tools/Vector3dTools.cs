/*
 * Measures angles between 3D vectors, either about a given reference axis or by projecting both
 * vectors onto a plane through the origin whose normal is the negative X, Y or Z axis. Each
 * per-axis method converts both vectors to 2D in its plane and hands them to the shared GetAngle,
 * which returns radians in [0, 2π); the Deg variants pass that value through NumParse.RadToDeg.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using FENDATIX.Wood.Global;

namespace FENDATIX.WoodTimber.Tools
{
    public static class Vector3dTools
    {
        /// <summary>
        /// The result comes from AutoCAD's GetAngleTo, measured about refv as the axis.
        /// </summary>
        public static double GetAngleAroundVector3d(Vector3d vect, Vector3d basedir, Vector3d refv)
        {
            return vect.GetAngleTo(basedir, refv);
        }
        public static double GetAngleAroundX(Vector3d vect, Vector3d basedir)
        {
            // Both vectors are expressed in this plane's own 2D coordinates, so their X components
            // play no part in the angle.
            Plane plx = new Plane(new Point3d(0, 0, 0), new Vector3d(-1, 0, 0));
            Vector2d v1 = vect.Convert2d(plx);
            Vector2d v2 = basedir.Convert2d(plx);
            return GetAngle(v1, v2);
        }
        public static double GetAngleDegAroundX(Vector3d vect, Vector3d basedir)
        {
            return NumParse.RadToDeg(GetAngleAroundX(vect, basedir));
        }
        public static double GetAngleAroundY(Vector3d vect, Vector3d basedir)
        {
            Plane ply = new Plane(new Point3d(0, 0, 0), new Vector3d(0, -1, 0));
            Vector2d v1 = vect.Convert2d(ply);
            Vector2d v2 = basedir.Convert2d(ply);
            return GetAngle(v1, v2);
        }
        public static double GetAngleDegAroundY(Vector3d vect, Vector3d basedir)
        {
            return NumParse.RadToDeg(GetAngleAroundY(vect, basedir));
        }
        public static double GetAngleAroundZ(Vector3d vect, Vector3d basedir)
        {
            Plane plz = new Plane(new Point3d(0, 0, 0), new Vector3d(0, 0, -1));
            Vector2d v1 = vect.Convert2d(plz);
            Vector2d v2 = basedir.Convert2d(plz);
            return GetAngle(v1, v2);
        }
        public static double GetAngleDegAroundZ(Vector3d vect, Vector3d basedir)
        {
            return NumParse.RadToDeg(GetAngleAroundZ(vect, basedir));
        }

        /// <summary>
        /// Returns the sweep from v1's direction to v2's in the sense of increasing 2D angle. For
        /// example, v1 at 3π/2 and v2 at π/2 gives 2π − 3π/2 + π/2 = π, and equal directions give
        /// 0.
        /// </summary>
        private static double GetAngle(Vector2d v1, Vector2d v2)
        {
            double angle = 0;
            if (v1.Angle > v2.Angle)
            {
                angle = 2 * Math.PI - v1.Angle + v2.Angle;
            }
            else
            {
                angle = v2.Angle - v1.Angle;
            }
            if (angle >= 2 * Math.PI)
            {
                angle = angle - 2 * Math.PI;
            }
            return angle;
        }

    }
}
