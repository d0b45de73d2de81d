/*
 * Extends Point2dCollection into a closed-polygon helper. The Add overloads widen the
 * minX/maxX/minY/maxY bounding box as points arrive and can record a bulge per point. Orientation,
 * rectangle, colinearity and edge tests only read the points, while SetCounterClockwise,
 * SetStartToMinimal, IgnoreLinePoints and the mirrors rearrange them in place. CalcOrdDims first
 * runs CalcSides to split the boundary into four index runs, then fills four dimension lists from
 * those runs. The bounds change only in this class's Add: points placed with the inherited Insert
 * or the indexer, or removed with RemoveAt, leave them as they were, and bulges are never
 * reordered along with the points.
 */
namespace FENDATIX.WoodTimber.Tools
{
    using System;
    using System.Collections.Generic;
    using Autodesk.AutoCAD.Geometry;


    using FendaTix.AutoCAD.Tools;

    public class WPoint2dCollection : Point2dCollection
    {
        /// <summary>
        /// Built from the points on the first AreaNetto call and reused afterwards, so later point
        /// changes do not reach it; Dispose releases it.
        /// </summary>
        private PolylineCurve2d pline;
        /// <summary>
        /// Holds one angle per vertex in radians, filled by CalcAngles; null until that is called.
        /// </summary>
        public Double[] angles;

        /// <summary>
        /// Parallel to the points only when every point came through Add(Point2d, Double), because
        /// Add(Point2d) appends no bulge.
        /// </summary>
        public List<Double> bulges;

        public Point2dCollection rightSide;

        public Point2dCollection leftSide;

        public Point2dCollection topSide;

        public Point2dCollection bottomSide;

        public List<Double> rightDims;

        public List<Double> leftDims;

        public List<Double> topDims;

        public List<Double> bottomDims;

        private double prec = 0.00001;
        private double aprec = 0.001;

        public double minX { get; set; }

        public double maxX { get; set; }

        public double minY { get; set; }

        public double maxY { get; set; }

        public WPoint2dCollection()
            : base()
        {
            bulges = new List<Double>();
        }

        /// <summary>
        /// Releases only the cached polyline from AreaNetto; the points are untouched.
        /// </summary>
        public void Dispose()
        {
            if (pline != null)
                pline.Dispose();
        }

        public virtual int Add(Point2d value, Double bulge)
        {
            // The bulge is stored before the point, so bulges[i] lines up with point i only if
            // every earlier point also carried a bulge.
            bulges.Add(bulge);
            return Add(value);
        }

        public virtual int Add(Point2d value)
        {
            // The first point sets all four bounds, and later points widen them through
            // CompareTools using prec as the tolerance. Adding (0,0), (5,2) and (-1,3) leaves minX
            // -1, maxX 5, minY 0 and maxY 3.
            if (this.Count == 0)
            {
                minX = value.X;
                maxX = value.X;
                minY = value.Y;
                maxY = value.Y;
            }
            else
            {
                if (CompareTools.IsSmaller(value.X, minX, prec)) minX = value.X;
                if (CompareTools.IsSmaller(value.Y, minY, prec)) minY = value.Y;
                if (CompareTools.IsBigger(value.X, maxX, prec)) maxX = value.X;
                if (CompareTools.IsBigger(value.Y, maxY, prec)) maxY = value.Y;
            }
            return base.Add(value);
        }

        /// <summary>
        /// Treats the points as a closed polygon. For each vertex, v1 is the edge arriving from the
        /// previous point and v2 the edge leaving to the next, with index 0 and the last index
        /// wrapping around. Needs at least two points; with only one, this[1] is out of range.
        /// </summary>
        public void CalcAngles()
        {
            angles = new Double[this.Count];
            Vector2d v1;
            Vector2d v2;
            for (int i = 0; i < this.Count; i++)
            {
                if (i == 0)
                {
                    v1 = new Vector2d(this[i].X - this[this.Count - 1].X, this[i].Y - this[this.Count - 1].Y);
                    v2 = new Vector2d(this[i + 1].X - this[i].X, this[i + 1].Y - this[i].Y);
                }
                else if (i == this.Count - 1)
                {
                    v1 = new Vector2d(this[i].X - this[i - 1].X, this[i].Y - this[i - 1].Y);
                    v2 = new Vector2d(this[0].X - this[i].X, this[0].Y - this[i].Y);
                }
                else
                {
                    v1 = new Vector2d(this[i].X - this[i - 1].X, this[i].Y - this[i - 1].Y);
                    v2 = new Vector2d(this[i + 1].X - this[i].X, this[i + 1].Y - this[i].Y);
                }

                // eps is the turn from v1 to v2, with 2π added when it is negative; a value
                // between 0 and π is a left turn.
                Double eps = v2.Angle - v1.Angle;
                if (eps < 0) eps = Math.PI * 2 + eps;

                // A left turn gives π minus the angle between the edges, and any other turn gives
                // π plus it; a straight vertex gives π. For the square (0,0),(1,0),(1,1),(0,1),
                // vertex 1 has v1 (1,0), v2 (0,1), eps π/2 and angle π/2.
                if (eps > 0 && eps < Math.PI)
                    angles[i] = Math.PI - v1.GetAngleTo(v2);
                else
                    angles[i] = Math.PI + v1.GetAngleTo(v2);
            }
        }

        /// <summary>
        /// Bounding-box area from the tracked bounds: x from 0 to 4 and y from 0 to 3 give 12.
        /// </summary>
        public double AreaBrutto()
        {
            return (maxX - minX) * (maxY - minY);
        }

        public double AreaNetto()
        {
            double ret = 0.0;

            // The curve is built only once, so points changed after the first call do not affect
            // later results.
            if (pline == null)
                pline = new PolylineCurve2d(this);

            try
            {
                // Any exception from GetArea is swallowed, and the method then returns 0.
                ret = pline.GetArea(pline.StartParameter, pline.EndParameter, new Tolerance(0.1, 0.1));
            }
            catch (Exception)
            {
                //Do nothing.
            }
            return ret;
        }

        /// <summary>
        /// Matches when any vertex lies within PointsTools.precision of p by distance, not by exact
        /// equality.
        /// </summary>
        public bool PrecisionContains(Point2d p)
        {
            foreach (Point2d point in this)
            {
                if (PointsTools.IsSamePoint(point, p))
                    return true;
            }
            return false;
        }

        public bool IsOnEdge(Point2d pt)
        {
            LinearEntity2d line;
            bool Result = false;

            // Starts at 1 and one past the last index tests the closing edge.
            for (int i = 1; i <= this.Count; i++)
            {
                if (i == this.Count)
                    line = new Line2d(this[i - 1], this[0]);
                else
                    line = new Line2d(this[i - 1], this[i]);

                // Every edge is tested without stopping at the first hit, and each temporary line
                // is disposed after its test.
                if (line.IsOn(pt))
                {
                    Result = true;
                }

                line.Dispose();
            }
            return Result;
        }

        /// <summary>
        /// True when any point of wpt lies on any edge of this polygon; every point is checked.
        /// </summary>
        public bool IsOnEdge(WPoint2dCollection wpt)
        {
            bool Result = false;
            foreach (Point2d p2d in wpt)
            {
                if (IsOnEdge(p2d))
                {
                    Result = true;
                }
            }
            return Result;
        }

        /// <summary>
        /// Checks if points in collecton are all on the same line or not.
        /// </summary>
        public bool IsColinear()
        {
            // Two or fewer points always count as colinear.
            if (Count > 2)
            {
                // Writes the line through points 0 and 1 as A·x + B·y + C = 0, using a normal to
                // the first edge, then evaluates each later point. For (0,0),(1,0),(2,0): A is 0,
                // B is -1, C is 0, and point 2 evaluates to 0. If points 0 and 1 coincide, A, B
                // and C are all 0 and the method returns true.
                Vector2d v1 = this[1] - this[0];
                Vector2d n = new Vector2d(v1.Y, -v1.X);
                Double A = n.X;
                Double B = n.Y;
                Double C = -A * this[0].X - B * this[0].Y;

                for (int i = 2; i < Count; i++)
                {
                    if (CompareTools.IsBigger(A * this[i].X + B * this[i].Y + C, 0))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines the orientation of the polygon from its signed area.
        /// </summary>
        public bool IsClockwise()
        {
            // Sums the cross products of consecutive vertices (twice the signed area); a positive
            // total means counterclockwise, and a zero total throws.
            int i, j;
            Double area = 0;
            if (Count < 3)
                throw new System.Exception("WPoint2dCollection.IsClockwise: Less than 3 points.");
            // For the square (0,0),(1,0),(1,1),(0,1), the terms are 0, 1, 1 and 0, summing to 2,
            // so the method returns false.
            for (i = 0; i < Count; i++)
            {
                j = (i + 1) % Count;
                area += this[i].X * this[j].Y - this[j].X * this[i].Y;
            }
            if (area > 0)
                return false;
            else if (area < 0)
                return true;
            else
                throw new System.Exception("WPoint2dCollection.IsClockwise: Colinear points collection.");
        }

        /// <summary>
        /// Returns if points form a simple rectangle
        /// </summary>
        public bool IsRectangular()
        {
            // Only four-point collections can qualify; any other count returns false.
            if (this.Count == 4)
            {
                Point2d P1, P2, P3;
                // Each pass checks the corner at index i - 1 between edges P1→P2 and P2→P3; the
                // first pass wraps to point 3 as P1, so corners 0, 1 and 2 are tested. GetAngleTo
                // is unsigned, so left and right turns both pass at π/2.
                for (int i = 1; i < this.Count; i++)
                {
                    if (i == 1)
                    {
                        P1 = this[3];
                        P2 = this[i - 1];
                        P3 = this[i];
                    }
                    else
                    {
                        P1 = this[i - 2];
                        P2 = this[i - 1];
                        P3 = this[i];
                    }
                    Vector2d v1 = new Vector2d(P2.X - P1.X, P2.Y - P1.Y);
                    Vector2d v2 = new Vector2d(P3.X - P2.X, P3.Y - P2.Y);
                    if (!CompareTools.IsSameValue(v2.GetAngleTo(v1), Math.PI / 2, 0.00001))
                        return false;
                }
                return true;

            }
            return false;
        }

        /// <summary>
        /// Reverses the order of the points when they run clockwise.
        /// </summary>
        public void SetCounterClockwise()
        {
            // Count > 2 avoids the under-three-points exception, but a zero signed area still
            // makes IsClockwise throw out of this method.
            if (this.Count > 2 && IsClockwise())
            {
                // Moving each point from index i to the front reverses the list: [A,B,C] becomes
                // [B,A,C] and then [C,B,A].
                for (int i = 1; i < this.Count; i++)
                {
                    try
                    {
                        Point2d minPt = this[i];
                        this.RemoveAt(i);
                        this.Insert(0, minPt);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Rotates the points so the one from GetMinPoint comes first while keeping their cyclic
        /// order: [B,C,A] with A minimal becomes [C,A,B] and then [A,B,C]. Throws on an empty
        /// collection, because GetMinPoint reads this[0].
        /// </summary>
        public void SetStartToMinimal()
        {
            Point2d minPt = GetMinPoint();
            while (minPt != this[0])
            {
                Point2d p = this[0];
                this.RemoveAt(0);
                this.Add(p);
            }
        }

        public Point2d GetMinPoint()
        {
            Point2d minPt = this[0];
            // The lowest X wins, and among X values equal within prec the lowest Y wins;
            // IsSmallerOrSame lets a later tie on both replace an earlier one. For (0,2), (0,1),
            // (3,0) this returns (0,1).
            for (int i = 1; i < Count; i++)
            {
                if (CompareTools.IsSmaller(this[i].X, minPt.X, prec))
                {
                    minPt = this[i];
                }
                else if (CompareTools.IsSameValue(this[i].X, minPt.X, prec))
                {
                    if (CompareTools.IsSmallerOrSame(this[i].Y, minPt.Y, prec))
                    {
                        minPt = this[i];
                    }
                }
            }

            return minPt;
        }

        public void MirrorX()
        {
            // Reflects across the vertical line through the box centre, flipping X only: with minX
            // 0 and maxX 4, (1,5) becomes (3,5). The bounds stay correct, but the reflection turns
            // a counterclockwise polygon clockwise without reordering its points.
            double xMid = (maxX + minX) / 2;
            Line2d mirrLine = new Line2d(new Point2d(xMid, 0), new Point2d(xMid, 1));
            for (int i = 0; i < Count; i++)
            {
                this[i] = this[i].Mirror(mirrLine);
            }
        }

        public void MirrorY()
        {
            double yMid = (maxY + minY) / 2;
            Line2d mirrLine = new Line2d(new Point2d(0, yMid), new Point2d(1, yMid));
            for (int i = 0; i < Count; i++)
            {
                this[i] = this[i].Mirror(mirrLine);
            }
        }

        /// <summary>
        /// Delete points taht are on the line formed by two neighbouring points.
        /// </summary>
        public void IgnoreLinePoints()
        {
            // Walks the polygon with p1 as the last kept point and p2 as the point after the
            // current one, and removes the current point when it lies within PointsTools.precision
            // of the line through them. At index 0, p1 starts as the last point and p2 as point 1.
            if (this.Count >= 3)
            {
                Point2d p1 = this[this.Count - 1];
                Point2d p2 = this[1];

                int i = 0;
                while (i < Count)
                {
                    if (Math.Abs(new Line2d(p1, p2).GetDistanceTo(this[i])) <= PointsTools.precision)
                    {
                        RemoveAt(i);
                        if (this.Count == 0)
                            break;
                        // After a removal the next point slides into index i, so i stays the same
                        // and p2 moves to the point after it, wrapping to 0.
                        if ((i + 1) > Count - 1)
                            p2 = this[0];
                        else
                            p2 = this[i + 1];
                    }
                    else
                    {
                        // For (0,0),(1,0),(2,0),(2,2),(0,2), index 1 is tested against the line
                        // (0,0)–(2,0) and removed; no other point lies on its neighbours' line, so
                        // the four corners remain.
                        p1 = this[i];
                        if ((i + 2) > Count - 1)
                            p2 = this[0];
                        else
                            p2 = this[i + 2];
                        i++;
                    }
                }
            }
        }

        private void CalcSides()
        {
            rightSide = new Point2dCollection();
            leftSide = new Point2dCollection();
            topSide = new Point2dCollection();
            bottomSide = new Point2dCollection();

            // Markers are found with CompareTools.IsSameValue against the bounds. startRS is the
            // first index on maxX and maxIndexX the last. sY is the last index on minY, and lS the
            // first index on maxY at or after a minY point. eX is the first index on minX at or
            // after a maxX point. sX is the last index on maxY, and minIndexY the first on minY.
            int maxIndexX = -1, minIndexX = 0;
            int startRS = -1;
            int lS = -1;

            int eX = -1, sX = -1;
            int sY = -1;

            for (int i = 0; i < this.Count; i++)
            {
                Point2d p = this[i];
                if ((startRS == -1) && CompareTools.IsSameValue(p.X, maxX))
                {
                    startRS = i;
                }

                if (CompareTools.IsSameValue(p.Y, minY))
                {
                    sY = i;
                }

                if ((sY != -1) && (lS == -1) && CompareTools.IsSameValue(p.Y, maxY))
                {
                    lS = i;
                }

                if (CompareTools.IsSameValue(p.X, maxX))
                    maxIndexX = i;
                if ((maxIndexX != -1) && (eX == -1) && CompareTools.IsSameValue(p.X, minX))
                    eX = i;
                if (CompareTools.IsSameValue(p.Y, maxY))
                    sX = i;
            }
            // This second pass starts again from index 0, so eX and minIndexY can wrap to an index
            // before the start of their run.
            int minIndexY = -1;
            for (int i = 0; i < this.Count; i++)
            {
                Point2d p = this[i];
                if ((maxIndexX != -1) && (eX == -1) && CompareTools.IsSameValue(p.X, minX))
                    eX = i;

                if ((sX != -1) && (minIndexY == -1) && CompareTools.IsSameValue(p.Y, minY))
                    minIndexY = i;
            }

            if (CompareTools.IsSameValue(this[0].Y, maxY))
            {
                sX = 0;
                for (int i = 0; i < this.Count; i++)
                {

                    Point2d p = this[i];
                    if ((minIndexY == -1) && CompareTools.IsSameValue(p.Y, minY))
                        minIndexY = i;
                }
            }

            // Each run takes the indices between its two markers; runs that go past the end of the
            // list continue from index 0 in the loops below. When IsSameValue matches equal
            // coordinates, (0,0),(4,0),(4,3),(0,3) gives rightSide indices 0–1, topSide 1–2,
            // leftSide 2–3 and bottomSide index 0 only.
            for (int i = 0; i < this.Count; i++)
            {
                Point2d p = this[i];
                if (i >= minIndexX && i <= startRS)
                    rightSide.Add(p);
                if (i >= sY && i <= lS)
                    topSide.Add(p);
                if (i >= maxIndexX && i <= eX || (i >= maxIndexX && eX == 0))
                    leftSide.Add(p);
                if (i >= sX && i <= minIndexY || (i >= sX && minIndexY == -1))
                    bottomSide.Add(p);
            }

            for (int i = 0; i <= eX && eX < maxIndexX; i++)
                leftSide.Add(this[i]);

            for (int i = 0; i <= minIndexY; i++)
                bottomSide.Add(this[i]);
        }

        /// <summary>
        /// Calls CalcSides first, then fills the four dims lists from its runs. The loop order
        /// matters, because ExistDim checks lists that earlier loops filled.
        /// </summary>
        public void CalcOrdDims()
        {
            CalcSides();

            leftDims = new List<Double>();
            rightDims = new List<Double>();
            topDims = new List<Double>();
            bottomDims = new List<Double>();

            foreach (Point2d p2d in rightSide)
            {
                if (CompareTools.IsBigger(p2d.X, minX) && CompareTools.IsSmaller(p2d.X, maxX))
                {
                    AddDim(rightDims, p2d.X);
                    if (CompareTools.IsBigger(p2d.Y, minY))
                    {
                        // The threshold is half the width, (maxX - minX) / 2; with minX 0 and maxX
                        // 10 it is 5.
                        if ((p2d.X > ((maxX - minX) / 2)) && !ExistDim(bottomDims, p2d.Y))
                            AddDim(topDims, p2d.Y);
                        else
                            AddDim(bottomDims, p2d.Y);
                    }
                }
            }

            foreach (Point2d p2d in topSide)
            {
                if (CompareTools.IsBigger(p2d.Y, minY) && CompareTools.IsSmaller(p2d.Y, maxY))
                {
                    AddDim(topDims, p2d.Y);
                    if (CompareTools.IsSmaller(p2d.X, maxX))
                    {
                        if ((p2d.Y > ((maxY - minY) / 2)) && !ExistDim(rightDims, p2d.X))
                            AddDim(leftDims, p2d.X);
                        else
                            AddDim(rightDims, p2d.X);
                    }
                }
            }

            foreach (Point2d p2d in leftSide)
            {
                if (CompareTools.IsBigger(p2d.X, minX) && CompareTools.IsSmaller(p2d.X, maxX))
                {
                    AddDim(leftDims, p2d.X);
                    if (CompareTools.IsSmaller(p2d.Y, maxY))
                    {
                        if ((p2d.X < ((maxX - minX) / 2)) && !ExistDim(topDims, p2d.Y))
                            AddDim(bottomDims, p2d.Y);
                        else
                            AddDim(topDims, p2d.Y);
                    }
                }
            }

            foreach (Point2d p2d in bottomSide)
            {
                if (CompareTools.IsBigger(p2d.Y, minY) && CompareTools.IsSmaller(p2d.Y, maxY))
                {
                    AddDim(bottomDims, p2d.Y);
                    if (CompareTools.IsBigger(p2d.X, minX))
                    {
                        if ((p2d.Y < ((maxY - minY) / 2)) && !ExistDim(leftDims, p2d.X))
                            AddDim(rightDims, p2d.X);
                        else
                            AddDim(leftDims, p2d.X);
                    }
                }
            }
            leftDims.Sort();
            rightDims.Sort();
            topDims.Sort();
            bottomDims.Sort();
        }

        /// <summary>
        /// Skips val when IsSameValue matches it to an existing entry within 0.1, so 2.05 is not
        /// added beside 2.0, while 2.2 is.
        /// </summary>
        private void AddDim(List<Double> side, Double val)
        {
            Boolean IsSame = true;
            foreach (Double dim in side)
            {
                if (CompareTools.IsSameValue(dim, val, 0.1))
                {
                    IsSame = false;
                }
            }
            if (IsSame)
                side.Add(val);
        }

        /// <summary>
        /// Exact match through List.Contains with no tolerance, unlike AddDim: 2.0000001 is not
        /// found when 2.0 is stored.
        /// </summary>
        private Boolean ExistDim(List<double> side, double val)
        {
            return side.Contains(val);
        }

        /// <summary>
        /// Points go through Add, so the copy computes its own bounds. Bulges are copied as far as
        /// the source has them, and angles are recomputed only if the source had them. Side runs,
        /// dimension lists and the cached polyline are not copied.
        /// </summary>
        public WPoint2dCollection Clone()
        {
            WPoint2dCollection newPT = new WPoint2dCollection();
            for (int i = 0; i < this.Count; i++)
            {
                newPT.Add(this[i]);
                if (this.bulges.Count - 1 >= i)
                    newPT.bulges.Add(this.bulges[i]);
            }
            if (angles != null)
                newPT.CalcAngles();
            return newPT;
        }
    }
}
