/*
 * Works out four classified ends of a timber: the left and right ends of a side outline and of a
 * top outline. CalcEnds swaps the outlines when H exceeds B. It then mirrors outlines and hole
 * parameters by the sector of rot and the range of angle, checks each outline with IsStandardShape
 * and keeps copies. Only when both outlines pass does it run TEnd.CalcEnd on each outline and on
 * its X-mirror. Either Standard flag is then cleared when an end of that outline holds code 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FendaTix.AutoCAD.Tools;

namespace FENDATIX.WoodTimber
{
    public class TEnds
    {
        public TEnd LeftSide { get; set; }
        public TEnd RightSide { get; set; }
        public TEnd LeftTop { get; set; }
        public TEnd RightTop { get; set; }

        public bool StandardTop { get; set; }
        public bool StandardSide { get; set; }

        public Tools.WPoint2dCollection TopShp { get; set; }
        public Tools.WPoint2dCollection SideShp { get; set; }

        public TEnds()
        {
            LeftSide = new TEnd();
            RightSide = new TEnd();
            LeftTop = new TEnd();
            RightTop = new TEnd();
        }

        /// <summary>
        /// Holes in thl are changed in place, both their reference side and their coordinates; the
        /// working outlines end up reordered and, after the last step, X-mirrored.
        /// </summary>
        public void CalcEnds(double H, double B, double angle, double rot, Tools.WPoint2dCollection topshp, Tools.WPoint2dCollection sideshp, bool opt_rot, List<THole> thl)
        {
            // swap shapes for choosing LeftSide
            if (H > B)
            {
                // With H greater than B the two outlines change roles, so each view is read with
                // the same section orientation; a hole's top and side views change with them.
                Tools.WPoint2dCollection t = topshp;
                topshp = sideshp;
                sideshp = t;
                foreach (THole h in thl)
                    if (h.side != THole.THoleRefSide.CSS) h.side = h.side == THole.THoleRefSide.Top ? THole.THoleRefSide.Side : THole.THoleRefSide.Top;
            }

            //Needed mirroring functions for complies with AutoCAD WCS, when some shape is rotated n PI/2

            // complies with rotate and section
            if (CompareTools.IsBiggerOrSame(rot, Math.PI / 4) && CompareTools.IsSmaller(rot, 3 * Math.PI / 4))
            {
                // For rot in [π/4, 3π/4), an angle in (π/2, 3π/2] mirrors both outlines in X and Y
                // (case 1); otherwise only the side outline is mirrored in Y (case 2). Each hole
                // is mirrored after its outline, about that outline's own bounds, and only in the
                // view it references.
                if (CompareTools.IsBigger(angle, Math.PI / 2) && CompareTools.IsSmallerOrSame(angle, 3 * Math.PI / 2))
                {
                    // case 1
                    sideshp.MirrorX();
                    sideshp.MirrorY();
                    topshp.MirrorX();
                    topshp.MirrorY();
                    foreach (THole t in thl)
                    {
                        t.MirrorY(topshp.minY, topshp.maxY, THole.THoleRefSide.Top);
                        t.MirrorY(sideshp.minY, sideshp.maxY, THole.THoleRefSide.Side);

                        t.MirrorX(topshp.minX, topshp.maxX, THole.THoleRefSide.Top);
                        t.MirrorX(sideshp.minX, sideshp.maxX, THole.THoleRefSide.Side);
                    }
                }
                else
                {
                    // case 2
                    sideshp.MirrorY();

                    foreach (THole t in thl)
                    {
                        t.MirrorY(sideshp.minY, sideshp.maxY, THole.THoleRefSide.Side);
                    }
                }
            }
            else if (CompareTools.IsBiggerOrSame(rot, 3 * Math.PI / 4) && CompareTools.IsSmaller(rot, 5 * Math.PI / 4))
            {
                // For rot in [3π/4, 5π/4) and in [5π/4, 7π/4) the handling is the same: both
                // outlines are X-mirrored for angle in (π/2, 3π/2], otherwise only the top outline
                // is Y-mirrored.
                if (CompareTools.IsBigger(angle, Math.PI / 2) && CompareTools.IsSmallerOrSame(angle, 3 * Math.PI / 2))
                {
                    // case 3
                    sideshp.MirrorX();
                    topshp.MirrorX();

                    foreach (THole t in thl)
                    {
                        t.MirrorX(topshp.minX, topshp.maxX, THole.THoleRefSide.Top);
                        t.MirrorX(sideshp.minX, sideshp.maxX, THole.THoleRefSide.Side);
                    }
                }
                else
                {
                    // case 4
                    topshp.MirrorY();

                    foreach (THole t in thl)
                    {
                        t.MirrorY(topshp.minY, topshp.maxY, THole.THoleRefSide.Top);
                    }
                }
            }
            else if (CompareTools.IsBiggerOrSame(rot, 5 * Math.PI / 4) && CompareTools.IsSmaller(rot, 7 * Math.PI / 4))
            {
                if (CompareTools.IsBigger(angle, Math.PI / 2) && CompareTools.IsSmallerOrSame(angle, 3 * Math.PI / 2))
                {
                    // case 5
                    sideshp.MirrorX();
                    topshp.MirrorX();

                    foreach (THole t in thl)
                    {
                        t.MirrorX(topshp.minX, topshp.maxX, THole.THoleRefSide.Top);
                        t.MirrorX(sideshp.minX, sideshp.maxX, THole.THoleRefSide.Side);
                    }
                }
                else
                {
                    // case 6
                    topshp.MirrorY();

                    foreach (THole t in thl)
                    {
                        t.MirrorY(topshp.minY, topshp.maxY, THole.THoleRefSide.Top);
                    }
                }
            }
            // not complies with rotate, complies with section
            else if (CompareTools.IsBigger(angle, Math.PI / 2) && CompareTools.IsSmallerOrSame(angle, 3 * Math.PI / 2))
            {
                // case 7
                sideshp.MirrorX();
                // Cases 7 and 8 take any rot outside [π/4, 7π/4), including negative values and
                // values from 2π up, and mirror the same way as cases 1 and 2.
                topshp.MirrorX();
                sideshp.MirrorY();
                topshp.MirrorY();

                foreach (THole t in thl)
                {
                    t.MirrorY(topshp.minY, topshp.maxY, THole.THoleRefSide.Top);
                    t.MirrorY(sideshp.minY, sideshp.maxY, THole.THoleRefSide.Side);

                    t.MirrorX(topshp.minX, topshp.maxX, THole.THoleRefSide.Top);
                    t.MirrorX(sideshp.minX, sideshp.maxX, THole.THoleRefSide.Side);
                }

            }
            else
            {
                // case 8
                sideshp.MirrorY();

                foreach (THole t in thl)
                {
                    t.MirrorY(sideshp.minY, sideshp.maxY, THole.THoleRefSide.Side);
                }
            }

            // chose LeftSide and RightSide for side and for top

            StandardTop = IsStandardShape(topshp);
            StandardSide = IsStandardShape(sideshp);

            // remember shapes for future code usages
            this.SideShp = sideshp.Clone();
            // IsStandardShape above also reorders each outline, so these copies hold that order
            // and are taken before the X-mirror below.
            this.TopShp = topshp.Clone();

            // we will only calculate standard shapes
            if (StandardTop && StandardSide)
            {
                // The right end is read from the outline as it is and the left end from its
                // X-mirror, so both are classified by the same right-end rules. When either
                // outline fails, CalcEnd is skipped for all four ends.
                RightSide.CalcEnd(sideshp);
                sideshp.MirrorX();
                LeftSide.CalcEnd(sideshp);

                RightTop.CalcEnd(topshp);
                topshp.MirrorX();
                LeftTop.CalcEnd(topshp);
            }

            // Code 0 comes from no matching pattern or from a TEnd that was never calculated. A
            // fresh TEnds with one outline failing therefore ends with both flags false.
            if (RightSide.code == 0 || LeftSide.code == 0) this.StandardSide = false;
            if (RightTop.code == 0 || LeftTop.code == 0) this.StandardTop = false;
        }

        /// <summary>
        /// Rejects an outline whose vertices at minimum Y, or at maximum Y, lie more than one index
        /// apart. The rectangle (0,0), (100,0), (100,50), (0,50) passes. Adding a notch in the top,
        /// (100,50), (60,50), (60,40), (40,40), (40,50), (0,50), puts the top vertices at indices 2
        /// to 7, so the outline fails.
        /// </summary>
        private bool IsStandardShape(Tools.WPoint2dCollection pts)
        {
            pts.SetCounterClockwise();
            pts.SetStartToMinimal();

            // we calculate ends if they dont have any cut from LEFT to RIGHT

            // get indicies of left, and indexes of right
            int mi = -1;
            // mi and ma hold the first index at minimum and maximum Y, mai and mia the last; ma
            // skips index 0.
            int mai = 0;
            int ma = -1;
            int mia = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                // index for minY
                if (CompareTools.IsSameValue(pts[i].Y, pts.minY) && mi == -1)
                    mi = i;
                if (CompareTools.IsSameValue(pts[i].Y, pts.minY))
                    mai = i;
                // index for maxY
                if (CompareTools.IsSameValue(pts[i].Y, pts.maxY) && ma == -1 && i > 0)
                    ma = i;
                if (CompareTools.IsSameValue(pts[i].Y, pts.maxY))
                    mia = i;
            }
            // A bottom run from index 0 to the last index wraps around and is allowed. Because ma
            // is never 0, that exception never applies to the top. && binds tighter than ||, so
            // the bottom and top tests stay separate.
            if ((mai - mi > 1 && (mi != 0 || mai != pts.Count - 1)) || (mia - ma > 1) && (ma != 0 || mia != pts.Count - 1))
                return false;
            return true;
        }
    }
}
