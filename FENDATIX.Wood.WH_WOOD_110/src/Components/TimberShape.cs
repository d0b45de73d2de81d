/*
 * Holds four single-precision points, p1, p2, p1H and p2H, and a color for one drawn shape.
 */
using System.Drawing;

namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    public class TimberShape
    {
        public PointF p1 { get; set; }
        public PointF p2 { get; set; }
        public PointF p1H { get; set; }
        public PointF p2H { get; set; }
        public Color Color { get; set; }

    }
}
