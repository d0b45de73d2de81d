/*
 * Describes a straight segment whose two endpoints are read from the start-point and end-point XML
 * elements and drawn with the entity's LinePen.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using FENDATIX.Wood.Global;
    using FENDATIX.FlexiRoof.DvxControls.Components;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;

    /// <summary>
    /// Representa una linea
    /// </summary>
    public class DvLine : DvLineEntity
    {
        /// <summary>
        /// Leaves StartPoint and EndPoint null, so both must be assigned before Draw.
        /// </summary>
        public DvLine() { }

        public DvLine(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            LoadData(dvview, xml, props, package);
        }
        
        /// <summary>
        /// Punto inicial
        /// </summary>
        public DvPoint StartPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Punto final
        /// </summary>
        public DvPoint EndPoint
        {
            get;
            set;
        }


        public override void Draw(System.Drawing.Graphics g, bool showDims, bool showClicks)
        {
            g.DrawLine(this.LinePen, this.StartPoint.Point, this.EndPoint.Point);
        }

        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            base.LoadData(dvview, xml, props, package);

            // A missing element gives a point at (0,0) rather than an error.
            this.StartPoint = new DvPoint(xml["start-point"]);
            this.EndPoint = new DvPoint(xml["end-point"]);
        }
    }
}
