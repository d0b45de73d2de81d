/*
 * Extracts 2D boundary points from an AutoCAD Region by exploding it and reading only the Line
 * pieces; arcs and other curves contribute nothing. GetPointsYZ projects each line end onto (Z,
 * Y), rounds to four decimals and keeps distinct points in the order they first appear. GetWPoints
 * instead chains the segments end to end through Attach, so its points follow the boundary, and
 * GetPoints returns that chain as an array. Both results go through SetCounterClockwise, and the
 * exploded pieces are disposed before returning.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Geometry;

    using System.Collections.Generic;

    public static class WRegion
    {
        public static Point2d[] GetPointsYZ(Region region)
        {
            List<Point2d> p2d = new List<Point2d>();
            DBObjectCollection entitySet = new DBObjectCollection();
            region.Explode(entitySet);
            foreach (DBObject ent in entitySet)
            {
                if (ent is Line)
                {
                    Line l = (Line)ent;
                    Point2d p1 = new Point2d(l.StartPoint.Z, l.StartPoint.Y);
                    Point2d p2 = new Point2d(l.EndPoint.Z, l.EndPoint.Y);

                    // Rounding to four decimals before the exact comparison merges near-identical
                    // ends: 1.00004 and 0.99996 both become 1.0 and are kept once.
                    Point2d ppRoundedP1 = new Point2d(System.Math.Round(p1.X, 4), System.Math.Round(p1.Y, 4));
                    if (!p2d.Exists(x => x.X == ppRoundedP1.X && x.Y == ppRoundedP1.Y))
                        p2d.Add(ppRoundedP1);
                    Point2d ppRoundedP2 = new Point2d(System.Math.Round(p2.X, 4), System.Math.Round(p2.Y, 4));
                    if (!p2d.Exists(x => x.X == ppRoundedP2.X && x.Y == ppRoundedP2.Y))
                        p2d.Add(ppRoundedP2);
                }
            }
            WPoint2dCollection pc = new WPoint2dCollection();
            foreach (Point2d pt in p2d)
                pc.Add(pt);
            // The points are in first-appearance order, not chained along the boundary, so the
            // signed-area test sees whatever polygon that order forms; a zero area makes
            // IsClockwise throw out of this call.
            pc.SetCounterClockwise();
            foreach (Entity e in entitySet)
                e.Dispose();
            entitySet.Dispose();
            return pc.ToArray();
        }

        public static WPoint2dCollection GetWPoints(Region region)
        {
            WPoint2dCollection p2d = new WPoint2dCollection();
            List<Point2d[]> pending = new List<Point2d[]>();
            DBObjectCollection entitySet = new DBObjectCollection();
            region.Explode(entitySet);
            foreach (DBObject ent in entitySet)
            {
                if (ent is Line)
                {
                    Line l = (Line)ent;
                    Point2d p1 = new Point2d(l.StartPoint.X, l.StartPoint.Y);
                    Point2d p2 = new Point2d(l.EndPoint.X, l.EndPoint.Y);
                    l.Dispose();
                    // The first line seeds the chain with both of its ends, and every later
                    // segment must share an end with the chain.
                    if (p2d.Count == 0)
                    {
                        p2d.Add(p1);
                        p2d.Add(p2);
                    }
                    else if (!Attach(p2d, p1, p2))
                    {
                        // A segment that meets neither end yet is tried again once the chain
                        // has grown.
                        pending.Add(new Point2d[] { p1, p2 });
                    }
                }
            }
            // Each pass attaches at most one pending segment and then restarts; it stops when a
            // pass attaches none, and segments that never touch the chain are dropped. For lines
            // AB, CD, BC in that order, CD waits, BC extends [A,B] to [A,B,C], and the retry then
            // adds D.
            bool attached = true;
            while (attached && pending.Count > 0)
            {
                attached = false;
                for (int i = 0; i < pending.Count; i++)
                {
                    if (Attach(p2d, pending[i][0], pending[i][1]))
                    {
                        pending.RemoveAt(i);
                        attached = true;
                        break;
                    }
                }
            }
            p2d.SetCounterClockwise();

            foreach (Entity e in entitySet)
                e.Dispose();
            entitySet.Dispose();
            return p2d;
        }

        /// <summary>
        /// Adds the segment's other point at the end of the chain that it shares; a segment that
        /// joins both ends closes the loop and adds nothing. False when it meets neither end.
        /// </summary>
        private static bool Attach(WPoint2dCollection p2d, Point2d p1, Point2d p2)
        {
            // Front matches are tried before back matches. Insert(0, ...) uses the inherited
            // method, so prepended points do not widen minX..maxY the way Add does.
            if ((p1 == p2d[0] && p2 == p2d[p2d.Count - 1]) || (p2 == p2d[0] && p1 == p2d[p2d.Count - 1])) { }
            else if (p2d[0] == p1) p2d.Insert(0, p2);
            else if (p2d[0] == p2) p2d.Insert(0, p1);
            else if (p2d[p2d.Count - 1] == p1) p2d.Add(p2);
            else if (p2d[p2d.Count - 1] == p2) p2d.Add(p1);
            else return false;
            return true;
        }

        public static Point2d[] GetPoints(Region region)
        {
            return GetWPoints(region).ToArray();
        }
    }
}
