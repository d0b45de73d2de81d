// Stand-in for the CAD host's solid modelling (the host cannot be had here), as a plain model:
// a Region is planar loops of straight edges, a Solid3d a body of planar faces (each a list of
// loops, the first the outer one, counter-clockwise seen from outside). Extrusion, moving,
// slicing by a plane, sections, extents, volume and the faces (see BoundaryRepresentation.cs)
// are real, and so are region booleans of convex outlines and the solid booleans described at
// BooleanOperation. What would need a real solid modeller leaves the body as it is: other
// booleans of solids and of regions (a tool solid left so is not used by later booleans),
// taper angles, and arcs (bulges), which are taken as straight edges.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum BooleanOperationType
    {
        BoolUnite = 0,
        BoolIntersect = 1,
        BoolSubtract = 2
    }

    internal static class Poly
    {
        public const double Eps = 1e-7;

        /// <summary>Newell's normal: its length is twice the loop's area.</summary>
        public static Vector3d Newell(IList<Point3d> loop)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < loop.Count; i++)
            {
                Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return new Vector3d(x, y, z);
        }

        public static double Area(IList<Point3d> loop) { return Newell(loop).Length / 2; }

        /// <summary>The area of a face: its outline's less its holes'.</summary>
        public static double Area(List<List<Point3d>> face) { return Area(face[0]) - face.Skip(1).Sum(l => Area(l)); }

        /// <summary>Whether a point of the face's plane lies inside its outline and outside its holes.</summary>
        public static bool InFace(List<List<Point3d>> face, Vector3d normal, Point3d p)
        {
            return Contains(face[0], normal, p) && !face.Skip(1).Any(h => Contains(h, normal, p));
        }

        /// <summary>Joins segments that meet end to end into closed loops.</summary>
        public static List<List<Point3d>> Chain(List<Point3d[]> segments)
        {
            var loops = new List<List<Point3d>>();
            var left = new List<Point3d[]>(segments.Where(s => s[0].DistanceTo(s[1]) > Eps));
            while (left.Count > 0)
            {
                var loop = new List<Point3d> { left[0][0] };
                Point3d end = left[0][1];
                left.RemoveAt(0);
                while (end.DistanceTo(loop[0]) > 1e-6)
                {
                    int i = left.FindIndex(s => s[0].DistanceTo(end) <= 1e-6 || s[1].DistanceTo(end) <= 1e-6);
                    if (i < 0) break;
                    Point3d next = left[i][0].DistanceTo(end) <= 1e-6 ? left[i][1] : left[i][0];
                    loop.Add(end);
                    end = next;
                    left.RemoveAt(i);
                }
                if (end.DistanceTo(loop[0]) <= 1e-6 && loop.Count >= 3) loops.Add(Simplify(loop));
            }
            return loops;
        }

        /// <summary>Drops points that lie on the line of their neighbours.</summary>
        public static List<Point3d> Simplify(List<Point3d> loop)
        {
            var r = new List<Point3d>(loop);
            bool changed = true;
            while (changed && r.Count > 3)
            {
                changed = false;
                for (int i = 0; i < r.Count; i++)
                {
                    Point3d a = r[(i + r.Count - 1) % r.Count], b = r[i], c = r[(i + 1) % r.Count];
                    if ((b - a).CrossProduct(c - b).Length <= 1e-9 * Math.Max(1, (b - a).Length * (c - b).Length) || a.DistanceTo(b) <= Eps)
                    {
                        r.RemoveAt(i);
                        changed = true;
                        break;
                    }
                }
            }
            return r;
        }

        /// <summary>Whether a point of the loop's plane lies inside it (even-odd rule).</summary>
        public static bool Contains(IList<Point3d> loop, Vector3d normal, Point3d p)
        {
            Vector3d u = normal.GetPerpendicularVector(), v = normal.GetNormal().CrossProduct(u);
            bool inside = false;
            for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
            {
                double xi = (loop[i] - p).DotProduct(u), yi = (loop[i] - p).DotProduct(v);
                double xj = (loop[j] - p).DotProduct(u), yj = (loop[j] - p).DotProduct(v);
                if ((yi > 0) != (yj > 0) && 0 < xi + (0 - yi) * (xj - xi) / (yj - yi)) inside = !inside;
            }
            return inside;
        }
    }

    /// <summary>A planar area: its loops, the first the outline, the others holes.</summary>
    public class Region : Entity
    {
        internal List<List<Point3d>> loops = new List<List<Point3d>>();

        internal Region(List<List<Point3d>> loops) { this.loops = loops; }

        public Region() { }

        public Vector3d Normal { get { return loops.Count == 0 ? Vector3d.ZAxis : Poly.Newell(loops[0]).GetNormal(); } }

        public double Area
        {
            get { return loops.Count == 0 ? 0 : Poly.Area(loops); }
        }

        public bool IsNull { get { return loops.Count == 0; } }

        /// <summary>
        /// One region for each closed curve, or each closed chain of curves that meet end to end;
        /// its outline runs counter-clockwise about +Z (or the curve's normal).
        /// </summary>
        public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
        {
            var result = new DBObjectCollection();
            var segments = new List<Point3d[]>();
            foreach (DBObject obj in curveSegments)
            {
                if (obj is Polyline pl && pl.Closed)
                {
                    List<Point3d> pts = Poly.Simplify(pl.Points3d());
                    if (Poly.Newell(pts).DotProduct(pl.Normal) < 0) pts.Reverse();
                    result.Add(new Region(new List<List<Point3d>> { pts }));
                }
                else if (obj is Curve c)
                {
                    var parts = new DBObjectCollection();
                    if (c is Polyline) c.Explode(parts); else parts.Add(c);
                    foreach (Curve part in parts) segments.Add(new[] { part.StartPoint, part.EndPoint });
                }
            }
            foreach (List<Point3d> loop in Poly.Chain(segments))
            {
                Vector3d n = Poly.Newell(loop);
                if (n.Z < 0 || (n.Z == 0 && (n.Y < 0 || (n.Y == 0 && n.X < 0)))) loop.Reverse();
                result.Add(new Region(new List<List<Point3d>> { loop }));
            }
            if (result.Count == 0) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            return result;
        }

        internal override IEnumerable<Point3d> ExtentPoints() { return loops.SelectMany(l => l); }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            loops = loops.Select(l => l.Select(p => p.TransformBy(transform)).ToList()).ToList();
        }

        /// <summary>The edges as lines, loop by loop, each starting where the one before ends.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (List<Point3d> loop in loops)
                for (int i = 0; i < loop.Count; i++)
                    entitySet.Add(new Line(loop[i], loop[(i + 1) % loop.Count]) { Layer = Layer, Color = Color });
        }

        /// <summary>
        /// Done for two convex outlines in one plane: the intersection, the union where it is
        /// convex, and the difference where the other region lies apart; the other region is then
        /// used up. Anything else needs a real modeller and leaves both as they are.
        /// </summary>
        public void BooleanOperation(BooleanOperationType operation, Region otherRegion)
        {
            AssertWriteEnabled();
            if (loops.Count != 1 || otherRegion.loops.Count != 1) return;
            Vector3d n = Normal;
            Vector3d u = n.GetPerpendicularVector(), v = n.CrossProduct(u);
            Point3d o = loops[0][0];
            if (otherRegion.loops[0].Any(p => Math.Abs((p - o).DotProduct(n)) > 1e-6)) return;
            Func<List<Point3d>, List<Point2d>> flat = l => l.Select(p => new Point2d((p - o).DotProduct(u), (p - o).DotProduct(v))).ToList();
            Func<List<Point2d>, List<Point3d>> back = l => l.Select(p => o + u.MultiplyBy(p.X) + v.MultiplyBy(p.Y)).ToList();
            List<Point2d> a = flat(loops[0]), b = flat(otherRegion.loops[0]);
            if (Area2d(b) < 0) b.Reverse();
            if (!Convex(a) || !Convex(b)) return;
            List<Point2d> common = Clip(a, b);
            double areaA = Math.Abs(Area2d(a)), areaB = Math.Abs(Area2d(b)), areaC = common.Count < 3 ? 0 : Math.Abs(Area2d(common));
            double eps = 1e-6 * Math.Max(1, Math.Max(areaA, areaB));
            switch (operation)
            {
                case BooleanOperationType.BoolUnite:
                    if (Math.Abs(areaC - areaB) <= eps) break;
                    if (Math.Abs(areaC - areaA) <= eps) { loops = new List<List<Point3d>> { back(b) }; break; }
                    List<Point2d> hull = Hull(a.Concat(b));
                    if (Math.Abs(Math.Abs(Area2d(hull)) - (areaA + areaB - areaC)) > eps) return;
                    loops = new List<List<Point3d>> { back(hull) };
                    break;
                case BooleanOperationType.BoolIntersect:
                    loops = areaC > eps ? new List<List<Point3d>> { back(common) } : new List<List<Point3d>>();
                    break;
                case BooleanOperationType.BoolSubtract:
                    if (areaC > eps && Math.Abs(areaC - areaA) > eps) return;
                    if (areaC > eps) loops = new List<List<Point3d>>();
                    break;
            }
            otherRegion.loops = new List<List<Point3d>>();
        }

        private static double Area2d(List<Point2d> l)
        {
            double s = 0;
            for (int i = 0; i < l.Count; i++) s += l[i].X * l[(i + 1) % l.Count].Y - l[(i + 1) % l.Count].X * l[i].Y;
            return s / 2;
        }

        private static double Cross(Point2d o, Point2d a, Point2d b) { return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X); }

        private static bool Convex(List<Point2d> l)
        {
            int sign = 0;
            for (int i = 0; i < l.Count; i++)
            {
                double c = Cross(l[i], l[(i + 1) % l.Count], l[(i + 2) % l.Count]);
                if (Math.Abs(c) < 1e-9) continue;
                if (sign == 0) sign = Math.Sign(c); else if (Math.Sign(c) != sign) return false;
            }
            return true;
        }

        /// <summary>The convex hull, counter-clockwise (monotone chain).</summary>
        private static List<Point2d> Hull(IEnumerable<Point2d> points)
        {
            List<Point2d> p = points.OrderBy(q => q.X).ThenBy(q => q.Y).ToList();
            var h = new List<Point2d>();
            for (int pass = 0; pass < 2; pass++)
            {
                int start = h.Count;
                foreach (Point2d q in p)
                {
                    while (h.Count >= start + 2 && Cross(h[h.Count - 2], h[h.Count - 1], q) <= 1e-9) h.RemoveAt(h.Count - 1);
                    h.Add(q);
                }
                h.RemoveAt(h.Count - 1);
                p.Reverse();
            }
            return h;
        }

        /// <summary>The polygon clipped by each edge of the convex, counter-clockwise clip.</summary>
        private static List<Point2d> Clip(List<Point2d> subject, List<Point2d> clip)
        {
            List<Point2d> r = subject;
            for (int i = 0; i < clip.Count && r.Count > 0; i++)
            {
                Point2d c1 = clip[i], c2 = clip[(i + 1) % clip.Count];
                var next = new List<Point2d>();
                for (int j = 0; j < r.Count; j++)
                {
                    Point2d p = r[j], q = r[(j + 1) % r.Count];
                    double dp = Cross(c1, c2, p), dq = Cross(c1, c2, q);
                    if (dp >= 0) next.Add(p);
                    if ((dp >= 0) != (dq >= 0)) next.Add(p + (q - p).MultiplyBy(dp / (dp - dq)));
                }
                r = next;
            }
            return r;
        }
    }

    public struct Solid3dMassProperties
    {
        internal Solid3dMassProperties(double volume, Point3d centroid) { Volume = volume; Centroid = centroid; }

        public double Volume { get; }
        public Point3d Centroid { get; }
    }

    public class Solid3d : Entity
    {
        internal List<List<List<Point3d>>> faces = new List<List<List<Point3d>>>();
        private bool leftAsIs;

        public Solid3d() { }

        internal override string ClassName { get { return "AcDb3dSolid"; } }

        public bool IsNull { get { return faces.Count == 0; } }

        internal override IEnumerable<Point3d> ExtentPoints() { return faces.SelectMany(f => f.SelectMany(l => l)); }

        /// <summary>
        /// The body swept by the region along its normal over height (against it when height is
        /// negative).
        /// </summary>
        public void Extrude(Region region, double height, double taperAngle)
        {
            AssertWriteEnabled();
            leftAsIs = false;
            if (region.IsNull || height == 0) throw new Runtime.Exception(ErrorStatus.InvalidInput);
            Vector3d d = region.Normal.MultiplyBy(height);
            bool flip = height < 0;
            faces = new List<List<List<Point3d>>>();
            var bottom = new List<List<Point3d>>();
            var top = new List<List<Point3d>>();
            foreach (List<Point3d> source in region.loops)
            {
                List<Point3d> loop = flip ? Enumerable.Reverse(source).ToList() : new List<Point3d>(source);
                bottom.Add(Enumerable.Reverse(loop).ToList());
                top.Add(loop.Select(p => p + d).ToList());
                // The sides come last, from the loop's last edge back to its first.
                for (int i = loop.Count - 1; i >= 0; i--)
                {
                    Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                    faces.Add(new List<List<Point3d>> { new List<Point3d> { a, b, b + d, a + d } });
                }
            }
            faces.Insert(0, top);
            faces.Insert(0, bottom);
        }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            bool mirrored = transform.Determinant < 0;
            faces = faces.Select(f => f.Select(l =>
            {
                List<Point3d> r = l.Select(p => p.TransformBy(transform)).ToList();
                if (mirrored) r.Reverse();
                return r;
            }).ToList()).ToList();
        }

        /// <summary>Volume and centroid by the divergence theorem over the faces.</summary>
        public Solid3dMassProperties MassProperties
        {
            get
            {
                double v = 0, cx = 0, cy = 0, cz = 0;
                Point3d o = faces.Count > 0 ? faces[0][0][0] : Point3d.Origin;
                foreach (List<List<Point3d>> face in faces)
                    foreach (List<Point3d> loop in face)
                        for (int i = 1; i + 1 < loop.Count; i++)
                        {
                            Vector3d a = loop[0] - o, b = loop[i] - o, c = loop[i + 1] - o;
                            double t = a.DotProduct(b.CrossProduct(c)) / 6;
                            v += t;
                            Vector3d s = (a + b + c) / 4;
                            cx += t * s.X; cy += t * s.Y; cz += t * s.Z;
                        }
                return new Solid3dMassProperties(v, v == 0 ? o : new Point3d(o.X + cx / v, o.Y + cy / v, o.Z + cz / v));
            }
        }

        /// <summary>The faces as regions.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (List<List<Point3d>> face in faces)
                entitySet.Add(new Region(face.Select(l => new List<Point3d>(l)).ToList()) { Layer = Layer, Color = Color });
        }

        /// <summary>The cut of the body by the plane, as a region in that plane.</summary>
        public Region GetSection(Plane plane)
        {
            var segments = new List<Point3d[]>();
            foreach (List<List<Point3d>> face in faces)
            {
                Vector3d n = Poly.Newell(face[0]).GetNormal();
                if (n.IsParallelTo(plane.Normal, new Tolerance(1e-9, 1e-9))) continue;
                var hits = new List<Point3d>();
                foreach (List<Point3d> loop in face)
                    for (int i = 0; i < loop.Count; i++)
                    {
                        Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                        double da = plane.GetSignedDistanceTo(a), db = plane.GetSignedDistanceTo(b);
                        if ((da > Poly.Eps && db <= Poly.Eps) || (da <= Poly.Eps && db > Poly.Eps))
                        {
                            if (Math.Abs(da) <= Poly.Eps) hits.Add(a);
                            else if (Math.Abs(db) <= Poly.Eps) hits.Add(b);
                            else hits.Add(a + (b - a).MultiplyBy(da / (da - db)));
                        }
                    }
                Vector3d along = n.CrossProduct(plane.Normal);
                hits = hits.OrderBy(p => (p - Point3d.Origin).DotProduct(along)).ToList();
                for (int i = 0; i + 1 < hits.Count; i += 2) segments.Add(new[] { hits[i], hits[i + 1] });
            }
            List<List<Point3d>> loops = Poly.Chain(segments).OrderByDescending(l => Poly.Area(l)).ToList();
            foreach (List<Point3d> loop in loops)
                if (Poly.Newell(loop).DotProduct(plane.Normal) < 0) loop.Reverse();
            for (int i = 1; i < loops.Count; i++) loops[i].Reverse();
            return new Region(loops);
        }

        /// <summary>Keeps the part on the side the plane's normal points to.</summary>
        public void Slice(Plane plane)
        {
            Slice(plane, false);
        }

        /// <summary>
        /// Keeps the part on the side the plane's normal points to; the other part is returned
        /// when asked for (null when it is empty).
        /// </summary>
        public Solid3d Slice(Plane plane, bool getNegHalfToo)
        {
            AssertWriteEnabled();
            List<List<List<Point3d>>> negative = getNegHalfToo ? Clip(faces, plane, -1) : null;
            faces = Clip(faces, plane, 1);
            if (negative == null || negative.Count == 0) return null;
            return new Solid3d { faces = negative, Layer = Layer, Color = Color };
        }

        /// <summary>The faces on one side of the plane, closed by a cap in the plane.</summary>
        private static List<List<List<Point3d>>> Clip(List<List<List<Point3d>>> body, Plane plane, int side)
        {
            var result = new List<List<List<Point3d>>>();
            var capEdges = new List<Point3d[]>();
            foreach (List<List<Point3d>> face in body)
            {
                var clipped = new List<List<Point3d>>();
                foreach (List<Point3d> loop in face)
                {
                    var r = new List<Point3d>();
                    for (int i = 0; i < loop.Count; i++)
                    {
                        Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                        double da = side * plane.GetSignedDistanceTo(a), db = side * plane.GetSignedDistanceTo(b);
                        if (da >= -Poly.Eps) r.Add(a);
                        if ((da > Poly.Eps && db < -Poly.Eps) || (da < -Poly.Eps && db > Poly.Eps))
                            r.Add(a + (b - a).MultiplyBy(da / (da - db)));
                    }
                    if (r.Count >= 3 && Poly.Area(r) > Poly.Eps) clipped.Add(Poly.Simplify(r));
                }
                if (clipped.Count == 0) continue;
                bool onPlane = clipped[0].All(p => Math.Abs(plane.GetSignedDistanceTo(p)) <= Poly.Eps);
                if (onPlane) continue;
                result.Add(clipped);
                foreach (List<Point3d> loop in clipped)
                    for (int i = 0; i < loop.Count; i++)
                    {
                        Point3d a = loop[i], b = loop[(i + 1) % loop.Count];
                        if (Math.Abs(plane.GetSignedDistanceTo(a)) <= Poly.Eps && Math.Abs(plane.GetSignedDistanceTo(b)) <= Poly.Eps)
                            capEdges.Add(new[] { b, a });
                    }
            }
            if (result.Count == 0) return result;
            List<List<Point3d>> cap = Poly.Chain(capEdges).OrderByDescending(l => Poly.Area(l)).ToList();
            Vector3d outward = plane.Normal.MultiplyBy(-side);
            foreach (List<Point3d> loop in cap)
                if (Poly.Newell(loop).DotProduct(outward) < 0) loop.Reverse();
            for (int i = 1; i < cap.Count; i++) cap[i].Reverse();
            if (cap.Count > 0) result.Add(cap);
            return result;
        }

        /// <summary>
        /// Slices by the one strip of the surface that passes through the body, as by its plane
        /// (its normal the profile's direction crossed with the sweep's); where several strips
        /// pass through it, that needs a real modeller and leaves the body as it is.
        /// </summary>
        public Solid3d Slice(Surface surface, bool getNegHalfToo)
        {
            Plane[] crossing = surface.Strips().Where(strip => Crosses(strip.Item1, strip.Item2, strip.Item3)).Select(strip => strip.Item1).ToArray();
            return crossing.Length == 1 ? Slice(crossing[0], getNegHalfToo) : null;
        }

        /// <summary>Whether the body reaches both sides of the plane within the strip's bounds along it.</summary>
        private bool Crosses(Plane plane, Point3d start, Vector3d along)
        {
            Region section = GetSection(plane);
            if (section.IsNull) return false;
            double len = along.Length;
            Vector3d dir = along / len;
            IEnumerable<double> t = section.loops[0].Select(p => (p - start).DotProduct(dir));
            return t.Max() > 1e-6 && t.Min() < len - 1e-6;
        }

        public void Slice(Surface surface) { Slice(surface, false); }

        /// <summary>
        /// Done for a union of two bodies that meet face to face (one face of each on the other),
        /// or where a convex body holds all of this one beyond one of its faces: the faces that
        /// meet go, faces that then lie in one plane side by side are joined. Done for the
        /// intersection with, and the difference from, a convex solid: one that runs through the
        /// body leaves a hole, others leave pieces, one body where they meet face to face over
        /// all or part of a face (see JoinPieces), several otherwise (see SeparateBody). The
        /// other solid is then used up. Anything else needs a real modeller and leaves both as
        /// they are.
        /// </summary>
        public void BooleanOperation(BooleanOperationType operation, Solid3d solid)
        {
            AssertWriteEnabled();
            // A tool body (one not in the drawing) that an operation before left as it was is
            // not what it should be, so it is not used, and it stays so.
            if (solid.leftAsIs || leftAsIs || !Boolean(operation, solid))
                leftAsIs = Database == null;
        }

        /// <summary>True when the operation was done.</summary>
        private bool Boolean(BooleanOperationType operation, Solid3d solid)
        {
            if (operation == BooleanOperationType.BoolSubtract || operation == BooleanOperationType.BoolIntersect)
            {
                // Taking a convex solid away leaves, for each of its faces, the part of this body
                // outside that face and inside the faces before it; what is inside all of them is
                // the intersection.
                if (!Convex(solid.faces)) return false;
                if (operation == BooleanOperationType.BoolSubtract && Drill(solid)) return true;
                var pieces = new List<List<List<List<Point3d>>>>();
                List<List<List<Point3d>>> inside = faces;
                foreach (List<List<Point3d>> face in solid.faces)
                {
                    var plane = new Plane(face[0][0], Poly.Newell(face[0]).GetNormal());
                    List<List<List<Point3d>>> outside = Clip(inside, plane, 1);
                    if (outside.Count > 0) pieces.Add(outside);
                    inside = Clip(inside, plane, -1);
                    if (inside.Count == 0) break;
                }
                faces = operation == BooleanOperationType.BoolIntersect ? inside : JoinPieces(pieces);
                solid.faces = new List<List<List<Point3d>>>();
                return true;
            }
            if (operation != BooleanOperationType.BoolUnite) return false;
            if (UniteTouching(faces, solid)) return true;
            if (!Convex(solid.faces)) return false;
            // Where a convex body holds all of this one beyond the plane of one of its faces,
            // the union is the part of this body before that plane, joined to it face to face.
            foreach (List<List<Point3d>> face in solid.faces)
            {
                var plane = new Plane(face[0][0], Poly.Newell(face[0]).GetNormal());
                List<List<List<Point3d>>> beyond = Clip(faces, plane, -1);
                if (beyond.Count == 0 || !beyond.All(f => f.All(l => l.All(p => Inside(solid.faces, p))))) continue;
                List<List<List<Point3d>>> before = Clip(faces, plane, 1);
                if (UniteTouching(before, solid)) return true;
            }
            return false;
        }

        /// <summary>
        /// A convex solid that runs through this body, in at one face and out at another without
        /// touching any other, leaves a hole: each of the two faces gets the solid's outline as an
        /// inner loop, and the solid's sides between them become the hole's walls.
        /// </summary>
        private bool Drill(Solid3d tool)
        {
            List<List<List<Point3d>>> common = faces;
            foreach (List<List<Point3d>> face in tool.faces)
                common = Clip(common, new Plane(face[0][0], Poly.Newell(face[0]).GetNormal()), -1);
            if (common.Count == 0) return false;
            var crossed = new List<int>();
            var walls = new List<List<List<Point3d>>>();
            foreach (List<List<Point3d>> part in common)
            {
                Point3d o = part[0][0];
                Vector3d n = Poly.Newell(part[0]).GetNormal();
                int own = faces.FindIndex(f => Poly.Newell(f[0]).GetNormal().DotProduct(n) > 1 - 1e-9 && Math.Abs((o - f[0][0]).DotProduct(n)) <= 1e-6);
                bool onTool = tool.faces.Any(f => Poly.Newell(f[0]).GetNormal().DotProduct(n) > 1 - 1e-9 && Math.Abs((o - f[0][0]).DotProduct(n)) <= 1e-6);
                if (onTool && own < 0) walls.Add(part.Select(l => Enumerable.Reverse(l).ToList()).ToList());
                else if (own >= 0 && !onTool && part.Count == 1 && part[0].All(p => Poly.InFace(faces[own], n, p)) && !crossed.Contains(own))
                    crossed.Add(own);
                else return false;
            }
            if (crossed.Count != 2) return false;
            foreach (int i in crossed)
            {
                Vector3d n = Poly.Newell(faces[i][0]).GetNormal();
                List<Point3d> outline = common.First(part => Poly.Newell(part[0]).GetNormal().DotProduct(n) > 1 - 1e-9 && Math.Abs((part[0][0] - faces[i][0][0]).DotProduct(n)) <= 1e-6)[0];
                faces[i] = faces[i].Concat(new[] { Enumerable.Reverse(outline).ToList() }).ToList();
            }
            faces = faces.Concat(walls).ToList();
            tool.faces = new List<List<List<Point3d>>>();
            return true;
        }

        /// <summary>The pieces as one body, pieces that meet face to face over all or part of a face joined.</summary>
        private static List<List<List<Point3d>>> JoinPieces(List<List<List<List<Point3d>>>> pieces)
        {
            bool joined = true;
            while (joined)
            {
                joined = false;
                for (int a = 0; !joined && a < pieces.Count; a++)
                    for (int b = a + 1; !joined && b < pieces.Count; b++)
                        for (int i = 0; !joined && i < pieces[a].Count; i++)
                            for (int j = 0; !joined && j < pieces[b].Count; j++)
                                if (ShareArea(pieces[a][i], pieces[b][j]))
                                {
                                    pieces[a] = JoinCoplanar(pieces[a].Concat(pieces[b]).ToList());
                                    pieces.RemoveAt(b);
                                    joined = true;
                                }
            }
            return pieces.SelectMany(p => p).ToList();
        }

        /// <summary>Whether two faces of one plane, turned against each other, share part of their area.</summary>
        private static bool ShareArea(List<List<Point3d>> a, List<List<Point3d>> b)
        {
            Vector3d n = Poly.Newell(a[0]).GetNormal();
            if (n.DotProduct(Poly.Newell(b[0]).GetNormal()) > -1 + 1e-9 || b.Any(l => l.Any(p => Math.Abs((p - a[0][0]).DotProduct(n)) > 1e-6))) return false;
            return Poly.Area(a) + Poly.Area(b) - JoinInPlane(new List<List<List<Point3d>>> { a, b }, n).Sum(f => Poly.Area(f)) > 1e-6;
        }

        /// <summary>The faces in groups that hang together by shared corners.</summary>
        private List<List<List<List<Point3d>>>> Lumps()
        {
            var lumps = new List<List<List<List<Point3d>>>>();
            var left = new List<List<List<Point3d>>>(faces);
            while (left.Count > 0)
            {
                var lump = new List<List<List<Point3d>>> { left[0] };
                left.RemoveAt(0);
                for (int i = 0; i < lump.Count; i++)
                {
                    List<Point3d> corners = lump[i].SelectMany(l => l).ToList();
                    for (int j = left.Count - 1; j >= 0; j--)
                        if (left[j].SelectMany(l => l).Any(p => corners.Any(q => q.DistanceTo(p) <= 1e-6)))
                        {
                            lump.Add(left[j]);
                            left.RemoveAt(j);
                        }
                }
                lumps.Add(lump);
            }
            return lumps;
        }

        /// <summary>Keeps the first piece of the body and gives the others as new solids.</summary>
        public Solid3d[] SeparateBody()
        {
            AssertWriteEnabled();
            List<List<List<List<Point3d>>>> lumps = Lumps();
            if (lumps.Count < 2) return new Solid3d[0];
            faces = lumps[0];
            return lumps.Skip(1).Select(l => new Solid3d { faces = l, Layer = Layer, Color = Color }).ToArray();
        }

        /// <summary>Joins the body's faces to the solid's where a face of each lies on the other.</summary>
        private bool UniteTouching(List<List<List<Point3d>>> body, Solid3d solid)
        {
            for (int i = 0; i < body.Count; i++)
                for (int j = 0; j < solid.faces.Count; j++)
                    if (SameFaceOpposite(body[i], solid.faces[j]))
                    {
                        var joined = body.Where((f, k) => k != i).Concat(solid.faces.Where((f, k) => k != j)).ToList();
                        faces = JoinCoplanar(joined);
                        solid.faces = new List<List<List<Point3d>>>();
                        return true;
                    }
            return false;
        }

        private static bool Convex(List<List<List<Point3d>>> body)
        {
            List<Point3d> points = body.SelectMany(f => f.SelectMany(l => l)).ToList();
            return body.All(f => f.Count == 1) && body.All(f =>
            {
                Vector3d n = Poly.Newell(f[0]).GetNormal();
                return points.All(p => (p - f[0][0]).DotProduct(n) <= 1e-6);
            });
        }

        private static bool Inside(List<List<List<Point3d>>> convexBody, Point3d p)
        {
            return convexBody.All(f => (p - f[0][0]).DotProduct(Poly.Newell(f[0]).GetNormal()) <= 1e-6);
        }

        private static bool SameFaceOpposite(List<List<Point3d>> a, List<List<Point3d>> b)
        {
            if (a.Count != 1 || b.Count != 1 || a[0].Count != b[0].Count) return false;
            if (Poly.Newell(a[0]).GetNormal().DotProduct(Poly.Newell(b[0]).GetNormal()) > -1 + 1e-9) return false;
            return a[0].All(p => b[0].Any(q => q.DistanceTo(p) <= 1e-6));
        }

        /// <summary>
        /// Joins the faces of each plane: the part that faces of the two sides share goes, and
        /// faces of one side that touch along an edge or part of one are one face. The joined
        /// faces of a plane stand where its first face stood.
        /// </summary>
        private static List<List<List<Point3d>>> JoinCoplanar(List<List<List<Point3d>>> body)
        {
            var result = new List<List<List<Point3d>>>();
            var done = new HashSet<List<List<Point3d>>>();
            foreach (List<List<Point3d>> face in body)
            {
                if (done.Contains(face)) continue;
                Vector3d n = Poly.Newell(face[0]).GetNormal();
                List<List<List<Point3d>>> plane = body.Where(f => !done.Contains(f) && Math.Abs(Math.Abs(Poly.Newell(f[0]).GetNormal().DotProduct(n)) - 1) <= 1e-9
                    && f.All(l => l.All(p => Math.Abs((p - face[0][0]).DotProduct(n)) <= 1e-6))).ToList();
                done.UnionWith(plane);
                result.AddRange(plane.Count == 1 ? plane : JoinInPlane(plane, n));
            }
            return result;
        }

        /// <summary>
        /// The faces of one plane joined. Seen along n, a face of that side counts one over its
        /// area and a face of the other side minus one; the edges, cut where they meet, that have
        /// more than nothing on one side and not on the other bound the faces of n's side, those
        /// with less than nothing on one side bound the faces of the other.
        /// </summary>
        private static List<List<List<Point3d>>> JoinInPlane(List<List<List<Point3d>>> faces, Vector3d n)
        {
            List<Point3d[]> edges = faces.SelectMany(f => f.SelectMany(l => l.Select((p, i) => new[] { p, l[(i + 1) % l.Count] }))).ToList();
            var cut = new List<Point3d[]>();
            foreach (Point3d[] e in edges)
            {
                Vector3d d = e[1] - e[0];
                var points = new List<Point3d> { e[0], e[1] };
                foreach (Point3d[] other in edges)
                {
                    foreach (Point3d p in other)
                    {
                        double along = (p - e[0]).DotProduct(d) / d.DotProduct(d);
                        if (along > 0 && along < 1 && (e[0] + d.MultiplyBy(along)).DistanceTo(p) <= 1e-6) points.Add(p);
                    }
                    Vector3d g = other[1] - other[0];
                    double den = d.CrossProduct(g).DotProduct(n);
                    if (Math.Abs(den) < 1e-9) continue;
                    double t = (other[0] - e[0]).CrossProduct(g).DotProduct(n) / den, u = (other[0] - e[0]).CrossProduct(d).DotProduct(n) / den;
                    if (t > 0 && t < 1 && u > 0 && u < 1) points.Add(e[0] + d.MultiplyBy(t));
                }
                points = points.OrderBy(p => (p - e[0]).DotProduct(d)).ToList();
                for (int i = 0; i + 1 < points.Count; i++)
                    if (points[i].DistanceTo(points[i + 1]) > 1e-6 && !cut.Any(c => (c[0].DistanceTo(points[i]) <= 1e-6 && c[1].DistanceTo(points[i + 1]) <= 1e-6) || (c[1].DistanceTo(points[i]) <= 1e-6 && c[0].DistanceTo(points[i + 1]) <= 1e-6)))
                        cut.Add(new[] { points[i], points[i + 1] });
            }
            Vector3d[] normals = faces.Select(f => Poly.Newell(f[0])).ToArray();
            Func<Point3d, int> count = p => faces.Select((f, k) => Poly.InFace(f, normals[k], p) ? Math.Sign(normals[k].DotProduct(n)) : 0).Sum();
            var front = new List<Point3d[]>();
            var back = new List<Point3d[]>();
            foreach (Point3d[] c in cut)
            {
                Point3d m = c[0] + (c[1] - c[0]).MultiplyBy(0.5);
                Vector3d side = n.CrossProduct(c[1] - c[0]).GetNormal().MultiplyBy(1e-4);
                int left = count(m + side), right = count(m - side);
                if (left > 0 && right <= 0) front.Add(c); else if (right > 0 && left <= 0) front.Add(new[] { c[1], c[0] });
                if (right < 0 && left >= 0) back.Add(c); else if (left < 0 && right >= 0) back.Add(new[] { c[1], c[0] });
            }
            return Faces(front, n).Concat(Faces(back, -n)).ToList();
        }

        /// <summary>
        /// The faces bounded by edges that have the face on their left seen along n: the loops,
        /// turning as far left as they can where several edges go on, counter-clockwise ones the
        /// outlines, the others the holes of the smallest outline around them.
        /// </summary>
        private static List<List<List<Point3d>>> Faces(List<Point3d[]> edges, Vector3d n)
        {
            var loops = new List<List<Point3d>>();
            while (edges.Count > 0)
            {
                var loop = new List<Point3d> { edges[0][0] };
                Point3d[] last = edges[0];
                edges.RemoveAt(0);
                while (last[1].DistanceTo(loop[0]) > 1e-6)
                {
                    Vector3d din = last[1] - last[0];
                    Point3d[] next = edges.Where(e => e[0].DistanceTo(last[1]) <= 1e-6)
                        .OrderByDescending(e => Math.Atan2(din.CrossProduct(e[1] - e[0]).DotProduct(n), din.DotProduct(e[1] - e[0]))).FirstOrDefault();
                    if (next == null) break;
                    loop.Add(next[0]);
                    edges.Remove(next);
                    last = next;
                }
                if (last[1].DistanceTo(loop[0]) <= 1e-6 && loop.Count >= 3) loops.Add(Poly.Simplify(loop));
            }
            List<List<Point3d>> outlines = loops.Where(l => Poly.Newell(l).DotProduct(n) > 0).OrderBy(l => Poly.Area(l)).ToList();
            List<List<List<Point3d>>> result = outlines.Select(l => new List<List<Point3d>> { l }).ToList();
            foreach (List<Point3d> hole in loops.Except(outlines))
            {
                Point3d inFace = hole[0] + (hole[1] - hole[0]).MultiplyBy(0.5) + n.CrossProduct(hole[1] - hole[0]).GetNormal().MultiplyBy(1e-4);
                int i = outlines.FindIndex(l => Poly.Contains(l, n, inFace));
                if (i >= 0) result[i].Add(hole);
            }
            return result;
        }
    }

    /// <summary>The profile of a swept surface: the curve it is made from.</summary>
    public class Profile3d : IDisposable
    {
        public Profile3d(Entity entity) { Entity = entity; }

        public Entity Entity { get; }

        public void Dispose() { }
    }

    public class SweepOptions : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>A surface swept from a profile curve along a direction: strips of the curve's segments.</summary>
    public class Surface : Entity
    {
        private List<Point3d> profile = new List<Point3d>();
        private Vector3d direction;

        public static Surface CreateExtrudedSurface(Profile3d sweepProfile, Vector3d directionVector, SweepOptions sweepOptions)
        {
            var s = new Surface { direction = directionVector };
            if (sweepProfile.Entity is Polyline pl) s.profile = pl.Points3d();
            else if (sweepProfile.Entity is Curve c) s.profile = new List<Point3d> { c.StartPoint, c.EndPoint };
            return s;
        }

        internal override IEnumerable<Point3d> ExtentPoints() { return profile.Concat(profile.Select(p => p + direction)); }

        public override void TransformBy(Matrix3d transform)
        {
            AssertWriteEnabled();
            profile = profile.Select(p => p.TransformBy(transform)).ToList();
            direction = direction.TransformBy(transform);
        }

        /// <summary>
        /// Joining two sheets needs a real modeller: this surface is kept as it is. Sheets swept
        /// one way and the other from one profile lie on the same strips, and slicing takes only
        /// the strips' planes.
        /// </summary>
        public Surface BooleanUnion(Surface surface) { return (Surface)Clone(); }

        /// <summary>
        /// The flat strips the surface is made of, one a segment of the profile: the strip's plane
        /// (its normal the segment's direction crossed with the sweep's), its start and its run.
        /// </summary>
        internal IEnumerable<Tuple<Plane, Point3d, Vector3d>> Strips()
        {
            for (int i = 0; i + 1 < profile.Count; i++)
            {
                Vector3d along = profile[i + 1] - profile[i];
                if (along.Length < 1e-9) continue;
                yield return Tuple.Create(new Plane(profile[i], along.CrossProduct(direction).GetNormal()), profile[i], along);
            }
        }
    }
}
