/*
 * Builds a clickable rectangle whose outline runs from the local origin to (Width, Height), and
 * lets the base class turn that outline into a click polygon; while highlighted, the rectangle
 * gets a translucent white fill.
 */
using System.Drawing;
using System.Xml;
using FENDATIX.FlexiRoof.DvxControls.Common;
using FENDATIX.FlexiRoof.DvxControls.Components;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Interfaces;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.DvxControls.Entities.Clickable
{
	public class DvClickRectangleArea : DvClickShapeArea
	{
		public DvClickRectangleArea(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
		{
			LoadData(dvview, xml, props, package);
		}

		public DvClickRectangleArea()
		{
		}

		public string EditMode { get; set; }

		public float EditWidth { get; set; }

		public float Width { get; set; }

		public float Height { get; set; }

		public override void Draw(Graphics g, bool showDims, bool showClicks)
		{
			if (showClicks)
			{
				base.Draw(g, showDims, showClicks);
			}
			if (base.Highlight)
			{
				// Alpha 100 of 255 keeps the shape beneath visible through the highlight.
				g.FillPolygon(new SolidBrush(Color.FromArgb(100, Color.White)), base.pointfordraw);
			}
		}

		public override void LoadData(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package)
		{
			base.LoadData(dvview, xml, props, package);
			// The width and height child elements are required; a missing one makes the indexer
			// return null and this line throw.
			Width = Globals.ParseFloat(xml["width"].Attributes["value"].Value);
			Height = Globals.ParseFloat(xml["height"].Attributes["value"].Value);
			base.Polyline = new DvPolyline();
			base.Polyline.Closed = true;
			base.Polyline.AddPoint(0f, 0f);
			base.Polyline.AddPoint(Width, 0f);
			base.Polyline.AddPoint(Width, Height);
			base.Polyline.AddPoint(0f, Height);
			// Called after the outline is complete, so the click polygon reflects it.
			CreateClickPoly();
		}
	}
}
