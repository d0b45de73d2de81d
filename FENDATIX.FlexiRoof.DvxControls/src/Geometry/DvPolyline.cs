/*
 * Stores an ordered list of points, read from XML or added one at a time, with an optional closed
 * flag. GetPointForDraw turns the points into a PointF array and repeats the first point when the
 * polyline is closed. Drawing and the bounding box work from that list, and an even-odd ray test
 * decides whether a point lies inside.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Drawing;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.Wood.Global;
    using System.Drawing.Drawing2D;

    /// <summary>
    /// Representa una polilinea.
    /// </summary>
    public class DvPolyline
    {
        /// <summary>
        /// Kept private; Points hands out copies, so outside changes go through AddPoint or
        /// LoadData.
        /// </summary>
        private List<DvPoint> points = new List<DvPoint>();

        public DvPolyline()
        {
            this.Closed = false;
        }

        public DvPolyline(System.Xml.XmlElement xml) 
        {
            if (xml != null)
                this.LoadData(xml);
        }

        public Color LineColor
        {
            get;
            set;
        }

        public DashStyle LineStyle
        {
            get;
            set;
        }

        public float LineWeight
        {
            get;
            set;
        }

        /// <summary>
        /// Agrego un punto
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(DvPoint point)
        {
            this.points.Add(point);
        }

        /// <summary>
        /// Agrego un punto
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void AddPoint(float x, float y)
        {
            this.points.Add(new DvPoint(x, y));
        }


        /// <summary>
        /// Repeats the first point at the end when Closed is set. For example, a closed square
        /// gives 5 points. A closed polyline with no points throws here.
        /// </summary>
        public PointF[] GetPointForDraw()
        {
            List<PointF> result = new List<PointF>();
            foreach (var p in this.Points)
            {
                result.Add(p.Point);
            }

            if (this.Closed)
                result.Add(this.Points[0].Point);

            return result.ToArray();
        }

        /// <summary>
        /// Puntos
        /// </summary>
        public DvPoint[] Points
        {
            // Each read builds a new array, so changing the array does not change the polyline.
            get
            {
                return this.points.ToArray();
            }
        }

        /// <summary>
        /// Cerrada
        /// </summary>
        public bool Closed
        {
            get;
            set;
        }

        /// <summary>
        /// Cargo los datos del polilinea.
        /// </summary>
        /// <param name="xml"></param>
        public void LoadData(System.Xml.XmlElement xml)
        {
            // Only the exact text "true" closes it. A missing attribute or any other text leaves
            // it open. The points are appended, so calling this twice keeps the earlier points.
            this.Closed = xml.Attributes["closed"] != null ? xml.Attributes["closed"].Value == "true" ? true : false : false;
            foreach (System.Xml.XmlElement node in xml.GetElementsByTagName("point"))
            {
                DvPoint point = new DvPoint(node);
                this.points.Add(point);
            }
        }

        /// <summary>
        /// Rectangulo que limita el area de la polilinea.
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void GetBoudingBox(out DvPoint min, out DvPoint max)
        {
            // The local names are reversed: minX rises to the largest X and maxX falls to the
            // smallest X, and the same holds for Y. The outputs below swap them back. With no
            // points, min stays at float.MaxValue and max at float.MinValue.
            float minX = float.MinValue;
            float minY = float.MinValue;
            float maxX = float.MaxValue;
            float maxY = float.MaxValue;
            foreach (var p in this.Points)
            {
                if (p.X > minX)
                    minX = p.X;
                if (p.X < maxX)
                    maxX = p.X;
                if (p.Y > minY)
                    minY = p.Y;
                if (p.Y < maxY)
                    maxY = p.Y;
            }
            // For the points (2,5) and (8,1), min is (2,1) and max is (8,5).
            min = new DvPoint(maxX, maxY);
            max = new DvPoint(minX, minY);
        }

        /// <summary>
        /// For example, points at X 2 and 8 give a width of 6.
        /// </summary>
        public float Width
        {
            get
            {
                DvPoint min, max;
                this.GetBoudingBox(out min, out max);
                return max.X - min.X;
            }
        }

        public float Height
        {
            get
            {
                DvPoint min, max;
                this.GetBoudingBox(out min, out max);
                return max.Y - min.Y;
            }
        }

        /// <summary>
        /// Determina si el punto pasado esta dentro del poligono.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool PointInPolygon(PointF p)
        {
            // Closes the ring only when Closed is set, but the static test wraps around anyway.
            PointF[] poly = GetPointForDraw();
            return PointInPolygon(p, poly);
        }

        /// <summary>
        /// Determina si el punto pasado esta dentro del poligono.
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool PointInPolygon(PointF p, PointF[] poly)
        {
            PointF c1, c2;
            bool result = false;
            // Fewer than three vertices cannot enclose an area, so the result is false.
            if (poly.Length < 3)
            {
                return result;
            }
            // Starting from the last vertex makes the first edge run from the last vertex to the
            // first, so the ring is always closed. A repeated closing point only adds a
            // zero-length edge, which never passes the straddle test.
            PointF oldPoint = new PointF(poly[poly.Length - 1].X, poly[poly.Length - 1].Y);
            for (int i = 0; i < poly.Length; i++)
            {
                PointF newPoint = new PointF(poly[i].X, poly[i].Y);
                // Orders the edge so that c1 has the smaller X. The product test below then
                // divides by a positive width.
                if (newPoint.X > oldPoint.X)
                {
                    c1 = oldPoint;
                    c2 = newPoint;
                }
                else
                {
                    c1 = newPoint;
                    c2 = oldPoint;
                }
                // The edge counts when its X span contains p.X and it lies above p at that X,
                // because p.Y - c1.Y < slope·(p.X - c1.X). The casts turn coordinates and
                // differences into whole numbers. Each crossing flips the result. For the square
                // (0,0),(10,0),(10,10),(0,10) and the point (5,5), only the top edge counts, so
                // the point is inside.
                if ((newPoint.X < p.X) == (p.X <= oldPoint.X)
                    && ((long)p.Y - (long)c1.Y) * (long)(c2.X - c1.X)
                    < ((long)c2.Y - (long)c1.Y) * (long)(p.X - c1.X))
                {
                    result = !result;
                }
                oldPoint = newPoint;
            }
            return result;
        }
    }
}
