/*
 * Adds an optional solid fill to a line entity. A fill-style of "solid" makes a SolidBrush in
 * fill-color, or in LineColor if fill-color is absent. Any other style, or a missing one, leaves
 * FillStyle null.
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
    public class DvFilledEntity : DvLineEntity
    {
        public Color FillColor { get; set; }
        public SolidBrush FillStyle { get; set; }

        public override void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {
            // Runs first so that LineColor is already set when the fill falls back to it.
            base.LoadData(dvview, xml, props, package);

            if (xml["fill-style"] != null)
            {
                if (xml["fill-style"].Attributes["value"].Value == "solid")
                {
                    FillColor = (xml["fill-color"] != null) ? DvColor.Parse(xml["fill-color"].Attributes["value"].Value) : LineColor;
                    FillStyle = new SolidBrush(FillColor);
                }
                else
                {
                    FillStyle = null;
                }
            }
            else
            {
                FillStyle = null;
            }
        }
    }
}
