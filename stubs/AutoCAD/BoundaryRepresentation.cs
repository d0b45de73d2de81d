// Stand-in for the CAD host's boundary representation API (the host cannot be had here): the
// faces and vertices of the plain solid model of Solids.cs, in a steady order (the faces in the
// order the body keeps them, each face's loops and edges as they run, vertices as first met).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.BoundaryRepresentation
{
    public enum PointContainment
    {
        Inside = 0,
        Outside = 1,
        OnBoundary = 2
    }

    public abstract class BrepEntity : IDisposable
    {
        public void Dispose() { }
    }

    public class Vertex : BrepEntity
    {
        internal Vertex(Point3d point) { Point = point; }

        public Point3d Point { get; }
    }

    public class Face : BrepEntity
    {
        private readonly List<List<Point3d>> loops;

        internal Face(List<List<Point3d>> loops) { this.loops = loops; }

        internal Vector3d Normal { get { return Poly.Newell(loops[0]).GetNormal(); } }

        /// <summary>The face's plane, its origin the first vertex, bounded by its loops of line segments.</summary>
        public Autodesk.AutoCAD.Geometry.Surface Surface
        {
            get
            {
                // Every face here is a plane bounded by straight segments, whereas the host's
                // Surface gives the face's own geometry, which may be curved.
                var edges = loops.Select(l => l.Select((p, i) => (Curve3d)new LineSegment3d(p, l[(i + 1) % l.Count])).ToArray()).ToList();
                return new ExternalBoundedSurface(new Plane(loops[0][0], Normal), edges);
            }
        }

        /// <summary>The box of the face along the world axes.</summary>
        public BoundBlock3d BoundBlock
        {
            get
            {
                var block = new BoundBlock3d(loops[0][0], new Vector3d(), new Vector3d(), new Vector3d());
                foreach (Point3d p in loops.SelectMany(l => l)) block.Extend(p);
                return block;
            }
        }

        public double GetArea() { return Poly.Area(loops); }
    }

    public class BrepFaceEnumerator : IEnumerator<Face>
    {
        private readonly List<Face> faces;
        private int i = -1;

        internal BrepFaceEnumerator(List<Face> faces) { this.faces = faces; }

        public Face Current { get { return faces[i]; } }
        object IEnumerator.Current { get { return Current; } }
        public bool MoveNext() { return ++i < faces.Count; }
        public void Reset() { i = -1; }
        public void Dispose() { }
    }

    public class BrepFaceCollection : IEnumerable<Face>
    {
        private readonly List<Face> faces;

        internal BrepFaceCollection(List<Face> faces) { this.faces = faces; }

        public BrepFaceEnumerator GetEnumerator() { return new BrepFaceEnumerator(faces); }
        IEnumerator<Face> IEnumerable<Face>.GetEnumerator() { return GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class BrepVertexCollection : IEnumerable<Vertex>
    {
        private readonly List<Vertex> vertices;

        internal BrepVertexCollection(List<Vertex> vertices) { this.vertices = vertices; }

        public IEnumerator<Vertex> GetEnumerator() { return vertices.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Brep : IDisposable
    {
        private readonly List<List<List<Point3d>>> faces;

        public Brep(Entity entity)
        {
            // Only solids and regions are taken, with a region as one face; the host's Brep takes
            // surfaces and bodies as well.
            if (entity is Solid3d solid) faces = solid.faces;
            else if (entity is Region region) faces = new List<List<List<Point3d>>> { region.loops };
            else throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
        }

        public BrepFaceCollection Faces { get { return new BrepFaceCollection(faces.Select(f => new Face(f)).ToList()); } }

        public BrepVertexCollection Vertices
        {
            get
            {
                var points = new List<Point3d>();
                foreach (Point3d p in faces.SelectMany(f => f.SelectMany(l => l)))
                    if (!points.Any(q => q.DistanceTo(p) <= 1e-6)) points.Add(p);
                return new BrepVertexCollection(points.Select(p => new Vertex(p)).ToList());
            }
        }

        /// <summary>Inside, outside or on a face: a ray from the point counts the faces it crosses.</summary>
        public BrepEntity GetPointContainment(Point3d point, out PointContainment containment)
        {
            foreach (List<List<Point3d>> f in faces)
            {
                var face = new Face(f);
                Vector3d n = face.Normal;
                if (Math.Abs((point - f[0][0]).DotProduct(n)) <= 1e-6 && Poly.InFace(f, n, point))
                {
                    containment = PointContainment.OnBoundary;
                    return face;
                }
            }
            Vector3d ray = new Vector3d(0.5773, 0.5774, 0.5775).GetNormal();
            int crossings = 0;
            foreach (List<List<Point3d>> f in faces)
            {
                Vector3d n = Poly.Newell(f[0]).GetNormal();
                double den = ray.DotProduct(n);
                if (Math.Abs(den) < 1e-12) continue;
                double t = (f[0][0] - point).DotProduct(n) / den;
                if (t > 0 && Poly.InFace(f, n, point + ray.MultiplyBy(t))) crossings++;
            }
            containment = crossings % 2 == 1 ? PointContainment.Inside : PointContainment.Outside;
            return new Vertex(point);
        }

        public void Dispose() { }
    }
}
