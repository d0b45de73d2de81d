/*
 * Reads the stroke settings shared by line-based entities, after the common entity settings, and
 * builds the protected LinePen from them for subclasses to draw with. A missing line-color gives
 * white, a missing line-weight gives 1, and the line-style text picks a dash pattern.
 */
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using FENDATIX.Wood.Global;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;

namespace FENDATIX.FlexiRoof.DvxControls.Entities
{
    public class DvLineEntity : DvEntity
    {
        public Color LineColor { get; set; }
        public float LineWeight { get; set; }
        public DashStyle LineStyle { get; set; }
        protected Pen LinePen;

        public override void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {
            base.LoadData(dvview, xml, props, package);

            LineColor = (xml["line-color"] != null) ? DvColor.Parse(xml["line-color"].Attributes["value"].Value) : Color.White;
            LineWeight = (xml["line-weight"] != null) ? Globals.ParseFloat(xml["line-weight"].Attributes["value"].Value) : 1;

            if (xml["line-style"] != null)
            {
                // Only the four listed spellings are recognised; any other value, like a missing
                // element, falls back to a solid line.
                switch (xml["line-style"].Attributes["value"].Value)
                {
                    case "dash": LineStyle = DashStyle.Dash; break;
                    case "contiuous": LineStyle = DashStyle.Solid; break;
                    case "dash-dot": LineStyle = DashStyle.DashDot; break;
                    case "dot": LineStyle = DashStyle.Dot; break;
                    default: LineStyle = DashStyle.Solid; break;
                }
            }
            else
            {
                LineStyle = DashStyle.Solid;
            }

            // Any exception here is swallowed. If the Pen constructor throws, LinePen keeps its
            // previous value; if a setter throws, the new pen keeps its defaults for the remaining
            // settings.
            try
            {
                LinePen = new Pen(LineColor);
                LinePen.DashStyle = LineStyle;
                LinePen.Width = LineWeight;
            }
            catch { }
        }
    }
}
