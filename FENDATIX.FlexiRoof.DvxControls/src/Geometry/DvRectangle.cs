/*
 * Describes a rectangle read from XML as a width and a height, and draws it filled and outlined
 * starting at the origin of the current drawing coordinates.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.Wood.Global;
    using FENDATIX.FlexiRoof.DvxControls.Components;

    /// <summary>
    /// Representa un rectangulo.
    /// </summary>
    public class DvRectangle : DvFilledEntity
    {
        public DvRectangle(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            LoadData(dvview, xml, props, package);
        }

        /// <summary>
        /// Ancho
        /// </summary>
        public float Width
        {
            get;
            set;
        }

        /// <summary>
        /// Alto
        /// </summary>
        public float Height
        {
            get;
            set;
        }

        /// <summary>
        /// Always anchored at (0,0), because this class has no offset of its own. A null FillStyle
        /// means outline only.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, bool showDims, bool showClicks)
        {
            if (this.FillStyle != null)
                g.FillRectangle(this.FillStyle, 0f, 0f, Width, Height);
            g.DrawRectangle(LinePen, 0f, 0f, Width, Height);
        }

        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            base.LoadData(dvview, xml, props, package);
            // The width and height elements are required; a missing one throws.
            Width = Globals.ParseFloat(xml["width"].Attributes["value"].Value);
            Height = Globals.ParseFloat(xml["height"].Attributes["value"].Value);
        }
    }
}
