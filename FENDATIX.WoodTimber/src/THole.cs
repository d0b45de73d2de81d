/*
 * Describes holes as a type, a reference view and a list of parameter points, and mirrors those
 * points for TEnds. MirrorX and MirrorY change only holes whose side equals the view passed in,
 * reflecting each parameter's X or Y across the midpoint of the given range.
 */
using System.Collections.Generic;

namespace FENDATIX.WoodTimber
{
    public class THoleParam
    {
        public THoleParam() { }
        public double X;
        public double Y;
        public double radius;
        public int order;
    }

    public class THole
    {
        public enum THoleType
        {
            Round,
            Rectangle,
            Polygon,                    // params is polygon points
            None
        };

        public enum THoleRefSide
        {
            CSS,
            Top,
            Side,
            // The names the BOM creator uses for the two views.
            RefTop = Top,
            RefSide = Side
        };

        public int hid;
        public THoleType type;
        public THoleRefSide side;
        public List<THoleParam> thparams;

        public THole()
        {
            thparams = new List<THoleParam>();
        }

        public void MirrorX(double minx, double maxx, THoleRefSide thrs)
        {
            foreach (THoleParam thp in thparams)
            {
                if (this.side == thrs)
                {
                    thp.X = this.Mirror(thp.X, minx, maxx);
                }
            }
        }

        public void MirrorY(double miny, double maxy, THoleRefSide thrs)
        {
            foreach (THoleParam thp in thparams)
            {
                if (this.side == thrs)
                {
                    thp.Y = this.Mirror(thp.Y, miny, maxy);
                }
            }
        }

        /// <summary>
        /// Reflects across the midpoint of the range: with min 0 and max 100, a value of 30 becomes
        /// 70, and values outside the range reflect the same way.
        /// </summary>
        double Mirror(double value, double min, double max)
        {
            double a = (min + max) / 2.0;
            return 2.0 * a - value;
        }
    }
}
