/*
 * Provides the base drawable shape built from a polyline. LoadData reads the polyline element and
 * caches its draw points in pointfordraw, which Draw uses for the fill and the outline. Subclasses
 * such as the clickable area rebuild pointfordraw whenever their polyline changes.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using System.Collections.Generic;
    using System.Drawing;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.Wood.Global;
    using FENDATIX.FlexiRoof.DvxControls.Components;

    public class DvShape : DvFilledEntity
    {
        protected PointF[] pointfordraw;
        public string visibilityoperator = "and";

        /// <summary>
        /// These defaults are set only by this constructor. The XML constructor below does not
        /// chain to it, so it relies on the base LoadData instead.
        /// </summary>
        public DvShape()
        {
            this.Polyline = new DvPolyline();
            this.FillColor = Color.Transparent;
            this.FillStyle = null;
            this.Rotation = 0f;
            this.TreatAsDim = false;
        }

        public DvShape(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            this.LoadData(dvview, xml, props, package);
        }

        /// <summary>
        /// Polilinea.
        /// </summary>
        public DvPolyline Polyline
        {
            get;
            set;
        }

        /// <summary>
        /// Propiedades.
        /// </summary>
        public DvPropertiesList Properties
        {
            get;
            set;
        }

        /// <summary>
        /// Condiciones de visibilidad
        /// </summary>
        public List<DvVisibilityCondition> VisibilityConditions
        {
            get;
            set;
        }

        /// <summary>
        /// DrawLines leaves the outline open unless the polyline was closed, which repeats the
        /// first point. GDI+ needs at least two points here.
        /// </summary>
        public override void Draw(System.Drawing.Graphics g, bool showDims, bool showClicks)
        {

            if (this.FillStyle != null)
                g.FillPolygon(this.FillStyle, this.pointfordraw);
            g.DrawLines(this.LinePen, this.pointfordraw);
        }

        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            base.LoadData(dvview, xml, props, package);
            // A missing polyline element gives an empty, open polyline and an empty pointfordraw.
            this.Polyline = new DvPolyline(xml["polyline"]);
            this.pointfordraw = this.Polyline.GetPointForDraw();
        }

    }
}
