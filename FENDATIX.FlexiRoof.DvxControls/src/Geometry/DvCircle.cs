/*
 * Describes a circle read from XML as a center point and a radius, and draws it as a filled
 * ellipse with an outline.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using System.Drawing;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.FlexiRoof.DvxControls.Components;
    using FENDATIX.Wood.Global;

    /// <summary>
    /// Representea un circulo.
    /// </summary>
    public class DvCircle : DvFilledEntity
    {
        public DvCircle(DvView dvview,System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            LoadData(dvview, xml, props, package);
        }

        /// <summary>
        /// Centro.
        /// </summary>
        public DvPoint Center
        {
            get;
            set;
        }
        
        /// <summary>
        /// Radio
        /// </summary>
        public float Radius
        {
            get;
            set;
        }

        /// <summary>
        /// The ellipse is placed by its bounding square. For example, center (5,5) and radius 2
        /// give the square at (3,3) with size 4 by 4. When FillStyle is null, only the outline is
        /// drawn.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, bool showDims, bool showClicks)
        {
            if (FillStyle != null)
                g.FillEllipse(this.FillStyle, Center.X - Radius, Center.Y - Radius, Radius * 2, Radius * 2);
            g.DrawEllipse(LinePen, Center.X-Radius, Center.Y-Radius, Radius*2, Radius*2);
        }

        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            base.LoadData(dvview, xml, props, package);
            Center = new DvPoint(xml["center"]);
            // A missing radius element throws. A missing center element gives the origin, because
            // DvPoint accepts null.
            Radius = Globals.ParseFloat(xml["radius"].Attributes["value"].Value);
        }
    }
}
