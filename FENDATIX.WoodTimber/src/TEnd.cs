/*
 * Classifies one end of a timber outline by the edges that climb from its lowest Y to its highest.
 * CalcEnd puts the points in counterclockwise order and finds the last vertex at minimum Y and the
 * first later vertex at maximum Y. The number of edges between them, one to four, picks which
 * direction patterns are tested. A match sets code and the free values a, b, c, d, alfa and beta
 * from those edge vectors. With no match, code keeps its previous value, which is 0 for a new
 * instance, and TEnds treats 0 as a non-standard end.
 */
using System;
using System.Collections;
using System.Linq;

using Autodesk.AutoCAD.Geometry;

using FENDATIX.WoodTimber.Tools;
using FendaTix.AutoCAD.Tools;

namespace FENDATIX.WoodTimber
{
    public class TEnd
    {
        // list of points
        ArrayList shp = new ArrayList();
        // type of end
        public int code { get; set; }
        // free values
        public double a { get; set; }
        public double b { get; set; }
        public double c { get; set; }
        public double d { get; set; }
        public double alfa { get; set; }
        public double beta { get; set; }


        /// <summary>
        /// Calc parametars for basic shape, shape is without holes and splits,
        /// shape has to be rotated on the X axis and aligned beside it, 
        /// start point is on the left and lowest point on shape
        /// </summary>
        public void CalcEnd(WPoint2dCollection pts)
        {
            // Counterclockwise order walks the bottom from left to right and then climbs the right
            // end, so the edges between mi and ma are that right end; TEnds mirrors the outline to
            // read the left end by the same rules.
            pts.SetCounterClockwise();
            pts.SetStartToMinimal();

            // get indicies of left, and indexes of right
            double deps = 0.001;
            // mi ends as the last index at minimum Y and ma as the first index after 0 at maximum
            // Y. For the rectangle (0,0), (100,0), (100,50), (0,50), mi is 1 and ma is 2, so dif
            // is 1. A dif of 0, below 0 or above 4 matches no branch and leaves code unchanged.
            int mi = 0;
            int ma = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                // index for minY
                if (CompareTools.IsSameValue(pts[i].Y, pts.minY))
                    mi = i;
                // index for maxY
                if (i > 0)
                    if (CompareTools.IsSameValue(pts[i].Y, pts.maxY) && ma == 0)
                        ma = i;
            }
            // in range is to get points from left to right
            int dif = ma - mi;
            if (dif == 1)
            {
                // One edge: straight up (angle π/2 within deps) is code 1. Vector2d.Angle runs
                // counterclockwise from +X, so an edge leaning right gives -2 and one leaning left
                // gives 2. For example, (-20, 50) has angle 1.951, giving alfa π − 1.951 = 1.190
                // and a = 20, the horizontal run of the cut.
                Vector2d v1 = new Vector2d(pts[ma].X - pts[ma - 1].X, pts[ma].Y - pts[ma - 1].Y);
                // code 1, no traditional cut
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps))
                {
                    this.code = 1;
                }
                // code -2, one cut on the left
                else if (CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps))
                {
                    this.code = -2;
                    this.alfa = v1.Angle;
                    this.a = Math.Abs(v1.X);
                }
                // code 2, one cut on the right
                else // angle is bigger
                {
                    this.code = 2;
                    this.alfa = Math.PI - v1.Angle;
                    this.a = Math.Abs(v1.X);
                }
            }
            else if (dif == 2)
            {
                // v1 is the lower edge and v2 the upper. Code 3 rises to the right and then to the
                // left; a and b are the two heights, and c and d the two horizontal runs, both
                // positive. For v1 (30, 20) and v2 (-30, 30) that gives a 20, b 30, c 30, d 30.
                // Codes 4 and -4 pair a vertical edge with one slant, whose height goes to a and
                // its run to b.
                Vector2d v1 = new Vector2d(pts[ma - 1].X - pts[ma - 2].X, pts[ma - 1].Y - pts[ma - 2].Y);
                Vector2d v2 = new Vector2d(pts[ma].X - pts[ma - 1].X, pts[ma].Y - pts[ma - 1].Y);
                // code 3, smaller | bigger
                if (CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsBiggerAngle(v2.Angle, Math.PI / 2, deps))
                {
                    this.code = 3;
                    this.alfa = Math.PI - v1.Angle;
                    this.beta = v2.Angle;
                    this.a = v1.Y;
                    this.b = v2.Y;
                    this.c = v1.X;
                    this.d = -v2.X;
                }
                // code 4, pravac | override
                else if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsBiggerAngle(v2.Angle, Math.PI / 2, deps))
                {
                    this.code = 4;
                    this.alfa = v2.Angle;
                    this.a = v2.Y;
                    this.b = -v2.X;
                }
                else if (CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, Math.PI / 2, deps))
                {
                    this.code = -4;
                    this.alfa = Math.PI - v1.Angle;
                    this.a = v1.Y;
                    this.b = v1.X;
                }
            }
            else if (dif == 3)
            {
                // Three edges, bottom to top, where angles 0, π/2 and π mean right, up and left.
                // These tests are separate ifs, not else-if, so a later match would overwrite an
                // earlier one. Codes 5 and -5 are up-across-up steps, with a taken as the upper or
                // the lower rise and c as the positive step width.
                Vector2d v1 = new Vector2d(pts[ma - 2].X - pts[ma - 3].X, pts[ma - 2].Y - pts[ma - 3].Y);
                Vector2d v2 = new Vector2d(pts[ma - 1].X - pts[ma - 2].X, pts[ma - 1].Y - pts[ma - 2].Y);
                Vector2d v3 = new Vector2d(pts[ma].X - pts[ma - 1].X, pts[ma].Y - pts[ma - 1].Y);

                // code 5, pravac | override | pravac
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, Math.PI, deps) && CompareTools.IsSameAngle(v3.Angle, Math.PI / 2, deps))
                {
                    this.code = 5;
                    this.a = v3.Y;
                    this.c = -v2.X;
                }
                // code -5, pravac | override | pravac
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, 0, deps) && CompareTools.IsSameAngle(v3.Angle, Math.PI / 2, deps))
                {
                    this.code = -5;
                    this.a = v1.Y;
                    this.c = v2.X;
                }
                // code 6, bigger | pravac | smaller 
                if (CompareTools.IsBiggerAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSmallerAngle(v1.Angle, Math.PI, deps) &&
                    CompareTools.IsSameAngle(v2.Angle, Math.PI, deps) && CompareTools.IsSameAngle(v3.Angle, Math.PI / 2, deps))
                {
                    // Code 6 is a leftward slant, a left step and a rise. c is the leftward run of
                    // v1 and v2 together, d that of v1 alone, and a and b are the lower and upper
                    // rises.
                    this.code = 6;
                    this.a = v1.Y;
                    this.b = v3.Y;
                    this.c = -v1.X - v2.X;
                    this.d = -v1.X;
                    this.alfa = Math.PI - v1.Angle;
                }
                // code -6,
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, 0, deps) && CompareTools.IsBiggerAngle(v3.Angle, 0, deps) && CompareTools.IsSmaller(v3.Angle, Math.PI / 2, deps))
                {
                    // Mirror pattern of 6: up, right, then a rightward slant. a is the slant's
                    // rise, b the first rise, c the total rightward run and d the slant's own run.
                    this.code = -6;
                    this.a = v3.Y;
                    this.b = v1.Y;
                    this.c = v2.X + v3.X;
                    this.d = v3.X;
                    this.alfa = v3.Angle;
                }
                // code 7, smaller | pravac | bigger 
                if (CompareTools.IsBiggerAngle(v1.Angle, 0, deps) && CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps) && 
                    CompareTools.IsSameAngle(v2.Angle, Math.PI / 2, deps) &&
                    CompareTools.IsBiggerAngle(v3.Angle, Math.PI / 2, deps) && CompareTools.IsSmallerAngle(v3.Angle, Math.PI, deps))
                {
                    // Code 7 slants right, rises straight, then slants left; alfa and beta are
                    // both measured from the horizontal, as v1's angle and π minus v3's.
                    this.code = 7;
                    this.a = v1.Y;
                    this.b = v2.Y;
                    this.alfa = v1.Angle;
                    this.beta = Math.PI - v3.Angle;
                }
                // code 9, 
                if (CompareTools.IsBiggerAngle(v1.Angle, 0, deps) && CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps) &&
                    CompareTools.IsSameAngle(v2.Angle, Math.PI, deps) && CompareTools.IsSameAngle(v3.Angle, Math.PI / 2, deps))
                {
                    // Codes 9 and -9 combine a slant, a horizontal step and a vertical rise in
                    // opposite order; c is the step length taken as an absolute value.
                    this.code = 9;
                    this.a = v1.Y;
                    this.b = v3.Y;
                    this.c = Math.Abs(v2.X);
                    this.alfa = v1.Angle;
                }
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, 0, deps) &&
                    CompareTools.IsBiggerAngle(v3.Angle, Math.PI / 2, deps) && CompareTools.IsSmallerAngle(v3.Angle, Math.PI, deps))
                {
                    this.code = -9;
                    this.a = v3.Y;
                    this.b = v1.Y;
                    this.c = Math.Abs(v2.X);
                    this.alfa = Math.PI - v3.Angle;
                }
            }
            else if (dif == 4)
            {
                // Code 8 starts with a rightward slant, then goes left and up; -8 goes up, right,
                // then slants left. In both, a is the slant's rise and c the horizontal length
                // taken positive.
                Vector2d v1 = new Vector2d(pts[ma - 3].X - pts[ma - 4].X, pts[ma - 3].Y - pts[ma - 4].Y);
                Vector2d v2 = new Vector2d(pts[ma - 2].X - pts[ma - 3].X, pts[ma - 2].Y - pts[ma - 3].Y);
                Vector2d v3 = new Vector2d(pts[ma - 1].X - pts[ma - 2].X, pts[ma - 1].Y - pts[ma - 2].Y);
                Vector2d v4 = new Vector2d(pts[ma].X - pts[ma - 1].X, pts[ma].Y - pts[ma - 1].Y);
                // code 8, bigger | override | pravac | pravac                
                if (CompareTools.IsBiggerAngle(v1.Angle, 0, deps) && CompareTools.IsSmallerAngle(v1.Angle, Math.PI / 2, deps) &&
                    CompareTools.IsSameAngle(v2.Angle, Math.PI, deps) && CompareTools.IsSameAngle(v3.Angle, Math.PI / 2, deps))
                {
                    this.code = 8;
                    this.a = v1.Y;
                    this.c = -v2.X;
                    this.alfa = v1.Angle;
                }
                // code -8, pravac | pravac | override | bigger
                if (CompareTools.IsSameAngle(v1.Angle, Math.PI / 2, deps) && CompareTools.IsSameAngle(v2.Angle, 0, deps) &&
                    CompareTools.IsBigger(v3.Angle, Math.PI / 2, deps) && CompareTools.IsSmallerAngle(v3.Angle, Math.PI, deps))
                {
                    this.code = -8;
                    this.a = v3.Y;
                    this.c = v2.X;
                    this.alfa = Math.PI - v3.Angle;
                }
            }
        }

        void SplitEnd()
        {
        }
    }
}
