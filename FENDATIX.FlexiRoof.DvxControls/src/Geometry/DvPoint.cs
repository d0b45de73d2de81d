/*
 * Holds a mutable 2D point with float coordinates and the geometry helpers the entities use.
 * Points come from x/y attributes in XML or from raw values. There are helpers for angles in
 * radians, distances and polar offsets, and the Point property converts to and from GDI+ PointF.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using System;
    using System.Xml;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.Wood.Global;
    using System.Drawing;
    using FENDATIX.FlexiRoof.DvxControls.Components;

    public class DvPoint
    {
        /// <summary>
        /// A null element gives the origin, so callers can pass an optional child element straight
        /// through.
        /// </summary>
        public DvPoint(XmlElement xml)
        {
            if (xml != null)
                this.LoadData(null, xml, null);
            else
            {
                this.X = 0;
                this.Y = 0;
            }
        }

        public DvPoint(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public float X
        {
            get;
            set;
        }

        public float Y
        {
            get;
            set;
        }

        /// <summary>
        /// Punto en variable Point
        /// </summary>
        public PointF Point
        {
            get
            {
                return new PointF(this.X, this.Y);
            }

            set
            {
                X = value.X;
                Y = value.Y;
            }
        }

        /// <summary>
        /// Cargo los datos del punto.
        /// </summary>
        /// <param name="dvview"></param>
        /// <param name="xml"></param>
        /// <param name="props"></param>
        public void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props)
        {
            // Both attributes must be present; only their values go through TryParseFloat.
            float res = 0f;
            Globals.TryParseFloat(xml.Attributes["x"].Value, out res);
            this.X = res;
            Globals.TryParseFloat(xml.Attributes["y"].Value, out res);
            this.Y = res;
        }

        /// <summary>
        /// Math.Atan only returns angles between -π/2 and π/2, so this overload cannot tell
        /// direction from its opposite. For example, (1,1) and (-1,-1) both give π/4.
        /// </summary>
        public static float AngleBetween(PointF p1, PointF p2)
        {
            PointF v = new PointF(p2.X - p1.X, p2.Y - p1.Y);
            return (float)Math.Atan(v.Y / v.X);
        }
        /// <summary>
        /// Adds π when the vector points left, which gives angles from -π/2 to 3π/2. For example,
        /// the vector (-1,1) gives atan(-1) + π = 3π/4. A zero-length vector gives NaN from 0/0.
        /// </summary>
        public static float AngleBetween(DvPoint p1, DvPoint p2)
        {
            PointF v = new PointF(p2.X - p1.X, p2.Y - p1.Y);
            if (v.X < 0)
            {
                return (float)(Math.Atan(v.Y / v.X) + Math.PI);
            }
            else
            {
                return (float)Math.Atan(v.Y / v.X);
            }
        }

        /// <summary>
        /// Takes the angle from center to p and shifts negative results up by 2π, so the result
        /// lies between 0 and 2π. For example, -π/4 becomes 7π/4.
        /// </summary>
        public static float AngleBetweenPointAndLine(DvPoint p, DvPoint center, DvPoint l2)
        {
            float result = 0f;
            result = AngleBetween(center, p);
            if (result < 0)
            {
                result = (float)Math.PI * 2 + result;
            
            }

            return result;
        }
      

        /// <summary>
        /// Calculo la distancia al punto recibido
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public float DistanceToPoint(DvPoint point)
        {
            // Euclidean distance; for example, (0,0) to (3,4) gives 5.
            return (float)Math.Sqrt(Math.Pow(point.X - this.X, 2) + Math.Pow(point.Y - this.Y, 2));
        }

        /// <summary>
        /// Transforma un punto de coordenadas polares en cartesianas.
        /// </summary>
        /// <param name="ang">Angulo</param>
        /// <param name="dist">Distancia</param>
        /// <returns>Punto en coordenadas cartesianas.</returns>
        public DvPoint Polar(float ang, float dist)
        {
            float x, y;
            // ang is in radians. For example, (1,1) with ang 0 and dist 2 gives (3,1).
            x = this.X + dist * (float)Math.Cos(ang);
            y = this.Y + dist * (float)Math.Sin(ang);
            DvPoint result = new DvPoint(x, y);
            return result;
        }


        /// <summary>
        /// Transforma un punto de coordenadas polares en cartesianas.
        /// </summary>
        /// <param name="p">Punto a tansformar</param>
        /// <param name="ang">Angulo</param>
        /// <param name="dist">Distancia</param>
        /// <returns>Punto en coordenadas cartesianas.</returns>
        public static PointF Polar(PointF p, float ang, float dist)
        {
            // Wraps the PointF in a DvPoint to reuse the instance Polar.
            DvPoint point = new DvPoint(p.X, p.Y);
            return point.Polar(ang, dist).Point;
        }

    }
}
