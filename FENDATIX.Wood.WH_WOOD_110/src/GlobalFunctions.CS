namespace FENDATIX.Wood.WH_WOOD_110
{
    using System;
    using System.Drawing;

    public static class GlobalFunctions
    {
        public static float DegToRad(float ang)
        {
            return ang / 180f * (float)Math.PI;
        }

        public static PointF Polar(PointF pt, float ang, float dist)
        {
            return new PointF
            {
                X = pt.X + dist * (float)Math.Cos(ang),
                Y = pt.Y + dist * (float)Math.Sin(ang)
            };
        }

        public static PointF Inters(PointF p1, PointF p2, PointF p3, PointF p4)
        {
            float a1;
            float b1;
            float a2;
            PointF vInters;
            float mInters;
            float qInters;
            float xInters;
            float yInters;
            vInters = new PointF();
            a1 = (p1.Y - p2.Y) / (p1.X - p2.X);
            a2 = (p3.Y - p4.Y) / (p3.X - p4.X);
            b1 = p1.Y - a1 * p1.X;
            mInters = (p3.Y - a2 * p3.X - b1) / (a1 - a2);
            qInters = a1 * mInters + b1;
            xInters = mInters;
            yInters = qInters;
            vInters.X = xInters;
            vInters.Y = yInters;
            return vInters;
        }
    }
}
