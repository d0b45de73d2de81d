/*
 * Draws an angle dimension: two gray extension lines from BasePoint, an arc with arrow caps
 * between them, and the parameter's angle in degrees as a text bitmap at TextPoint. The
 * constructor runs LoadData, which reads the extra points from XML. When the entity is not Locked
 * and its parameter name resolves, LoadData also builds one click rectangle. PrepareTextLocation
 * must follow CreateEditButton, because it fills that rectangle's outline and places it at
 * TextPoint. Draw reads these loaded values on each call.
 */
#region -----< Using >------------
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;
using FENDATIX.FlexiRoof.DvxControls.Entities;
using FENDATIX.FlexiRoof.DvxControls.Entities.Clickable;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.DvxControls.Components;
#endregion


namespace FENDATIX.FlexiRoof.DvxControls.Entities.Dimensions {
    public class DvDimAngular : DvDimLinear {

        #region -----< Internar data >
        /// <summary>
        /// Gray pen for the two extension lines, created at the end of LoadData.
        /// </summary>
        Pen pg;
        /// <summary>
        /// Kept so Draw can read the view's MirrorY flag when rendering text.
        /// </summary>
        DvView view;
        #endregion

        #region -----< Constructor >
        public DvDimAngular (DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package) {
            LoadData(dvview, xml, props, package);
        }
        #endregion

        #region -----< Public Properties >
        public DvPoint TextPoint { get; set; }
        public bool FlipText { get; set; }
        #endregion

        #region -----< Draw >
        public override void Draw (Graphics g, bool ShowDims, bool showdynamic) {

            if (!ShowDims) {
                return;
            }

            // Shifts the graphics by -BasePoint for the whole drawing; the +BasePoint translation
            // at the end undoes it, so both must stay paired.
            g.TranslateTransform(-BasePoint.X, -BasePoint.Y);

            PointF e1, e2;
            // The arc radius is the distance to DimPoint; e1 and e2 lie at that radius along the
            // directions to StartPoint and EndPoint, so the extension lines end on the arc.
            float r = BasePoint.DistanceToPoint(DimPoint);
            e1 = DvPoint.Polar(BasePoint.Point, DvPoint.AngleBetween(BasePoint, StartPoint), r);
            e2 = DvPoint.Polar(BasePoint.Point, DvPoint.AngleBetween(BasePoint, EndPoint), r);

            g.DrawLine(pg, BasePoint.Point, e1);
            g.DrawLine(pg, BasePoint.Point, e2);

            Pen pt = new Pen(LineColor);
            pt.Width = LineWeight;
            pt.DashStyle = LineStyle;

            AdjustableArrowCap arrowCap = new AdjustableArrowCap(4f, 3f, true);
            LineCap startCap, endCap;
            arrowCap.GetStrokeCaps(out startCap, out endCap);
            pt.CustomStartCap = (CustomLineCap)arrowCap;
            pt.CustomEndCap = (CustomLineCap)arrowCap;

            // Angles come in radians and DrawArc takes degrees; the sweep is the value returned
            // for EndPoint less startAngle, so a start of 30 and a returned 90 draw a 60-degree
            // arc from 30.
            float startAngle = DvPoint.AngleBetween(BasePoint, StartPoint) * 180 / (float)Math.PI;
            float sweepAngle = DvPoint.AngleBetweenPointAndLine(EndPoint, BasePoint, StartPoint) * 180 / (float)Math.PI;
            sweepAngle -= startAngle;

            // The arc is drawn twice: first with the adjustable arrow as custom caps, then after
            // assigning the stroke caps that arrow reported.
            g.DrawArc(pt, BasePoint.X - r, BasePoint.Y - r, r * 2, r * 2, startAngle, sweepAngle);
            pt.StartCap = startCap;
            pt.EndCap = endCap;
            g.DrawArc(pt, BasePoint.X - r, BasePoint.Y - r, r * 2, r * 2, startAngle, sweepAngle);

            if (Param != null) {
                // Param.Value is in radians; 0.5236 gives 30.0004 degrees, written as "30.0" in
                // place of %s.
                float angle = (float)Param.Value * 180 / (float)Math.PI;
                string value = Text.Replace("%s", angle.ToString("0.0"));
                SizeF ssize = g.MeasureString(value, font);

                // A Bitmap cannot be created with zero width or height, so empty text is skipped.
                if (ssize.Height != 0 && ssize.Width != 0) {
                    Bitmap bmp = new Bitmap((int)ssize.Width, (int)ssize.Height);
                    Graphics gtext = Graphics.FromImage(bmp);
                    gtext.Clear(Color.Transparent);
                    // The text gets its own bitmap with Y inverted, and X too when the view
                    // mirrors; the translation by the text size keeps the inverted glyphs inside
                    // the bitmap's bounds.
                    gtext.Transform = new Matrix(view.MirrorY ? -1 : 1, 0, 0, -1, 0, 0);
                    gtext.TranslateTransform(view.MirrorY ? -ssize.Width : 0, -ssize.Height);

                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 255, 0))) {
                        gtext.DrawString(value, font, textBrush, 0, 0);
                    }
                    gtext.Dispose();

                    g.DrawImage(bmp, TextPoint.Point);
                    bmp.Dispose();
                }
            }

            g.TranslateTransform(BasePoint.X, BasePoint.Y);
        }
        #endregion

        #region -----< LoadData >
        public override void LoadData (DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {

            // Set before base.LoadData so both are in place while it runs.
            this.view = dvview;
            createClick = false;
            base.LoadData(dvview, xml, props, package);

            // Assigned after base.LoadData, so these replace any StartPoint and EndPoint it set.
            StartPoint = new DvPoint(xml["ext-point-1"]);
            EndPoint = new DvPoint(xml["ext-point-2"]);
            TextPoint = new DvPoint(xml["text-point"]);

            // The flip-text element must be present; only the exact string "true" sets FlipText.
            FlipText = xml["flip-text"].Attributes["value"].Value == "true" ? true : false;

            if (xml["param-name"] != null) {
                String pname = xml["param-name"].Attributes["value"].Value;
                // An unknown parameter name leaves Param unset, and no click area is then built.
                if (props.ContainsKey(pname))
                    Param = props[pname];
            }

            // Locked entities and those without a resolved parameter get no click rectangle.
            if (!this.Locked && Param != null) {
                CreateEditButton(dvview, xml, props, package);
                // Depends on EditButton and Param already being set.
                PrepareTextLocation();
            }

            // Built after loading so it takes the loaded LineWeight and LineStyle.
            pg = new Pen(Color.Gray);
            pg.Width = LineWeight;
            pg.DashStyle = LineStyle;
        }
        #endregion

        #region -----< CreateEditButton >
        /// <summary>
        /// Creates one closed, still empty click rectangle tied to Param and this entity, registers
        /// it in the view's clickable package and hooks its Click event; PrepareTextLocation later
        /// supplies its shape and position.
        /// </summary>
        protected override void CreateEditButton(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {
            EditButton = new DvClickRectangleArea();
            EditButton.Polyline = new DvPolyline();
            EditButton.Polyline.Closed = true;
            EditButton.Rotation = 0;

            EditButton.Param = this.Param;
            EditButton.ParentPackage = this.ParentPackage;
            EditButton.Visibility = new DvVisibility(null, props);
            EditButton.ParentEntity = this;
            dvview.ClickablePackage.Entities.Add(EditButton);

            EditButton.Click += new DvClickShapeArea.DvClickAreaEventHandler(EditButton_Click);
        }
        #endregion

        #region -----< PrepareTextLocation >
        /// <summary>
        /// Measures the label with a scratch 100x100 bitmap's Graphics and builds a text-sized
        /// rectangle from (0,0), placed at TextPoint where Draw puts the text; the size reflects
        /// Param's value at load time.
        /// </summary>
        protected void PrepareTextLocation() {
            Graphics g;

            Bitmap bmp = new Bitmap(100, 100);
            g = Graphics.FromImage(bmp);

            float angle = (float)Param.Value * 180 / (float)Math.PI;
            string value = Text.Replace("%s", angle.ToString("0.0"));
            SizeF ssize = g.MeasureString(value, font);

            EditButton.Polyline.AddPoint(new DvPoint(0, 0));
            EditButton.Polyline.AddPoint(new DvPoint(ssize.Width, 0));
            EditButton.Polyline.AddPoint(new DvPoint(ssize.Width, ssize.Height));
            EditButton.Polyline.AddPoint(new DvPoint(0, ssize.Height));

            EditButton.BasePoint = new DvPoint(TextPoint.X, TextPoint.Y);
            EditButton.CreateClickPoly();
        }
        #endregion

        #region -----< ButtonClick Events >
        void EditButton_Click(DvClickShapeArea area) {

        }
        #endregion
    }
}
