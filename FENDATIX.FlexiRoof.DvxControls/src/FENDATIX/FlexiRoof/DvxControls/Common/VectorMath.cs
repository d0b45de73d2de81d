using System;
using System.Drawing;

namespace FENDATIX.FlexiRoof.DvxControls.Common
{
    public static class VectorMath
    {
        /// <summary>
        /// Distance from pt to the segment a-b; foot is the nearest point of the segment, an end
        /// point when the perpendicular falls outside it.
        /// </summary>
        public static float FindDistanceToSegment(PointF pt, PointF a, PointF b, out PointF foot)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            float t = lengthSquared == 0 ? 0 : ((pt.X - a.X) * dx + (pt.Y - a.Y) * dy) / lengthSquared;
            t = Math.Max(0, Math.Min(1, t));
            foot = new PointF(a.X + t * dx, a.Y + t * dy);
            return (float)Math.Sqrt((pt.X - foot.X) * (pt.X - foot.X) + (pt.Y - foot.Y) * (pt.Y - foot.Y));
        }
    }
}
