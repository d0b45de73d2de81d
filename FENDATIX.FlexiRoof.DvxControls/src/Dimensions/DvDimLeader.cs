/*
 * Draws a leader: a line from StartPoint to EndPoint, then one text label per bound parameter,
 * offset by label height from EndPoint, each with an underline and a connector back to EndPoint.
 * LoadData reads geometry, style defaults and a '|'-separated list of parameter names from XML.
 * CreateEditButton then makes one click rectangle per parameter, and PrepareTextLocation sizes and
 * places them; the order matters because the second fills rectangles the first created. Text[k] is
 * the label format for Param[k]. Draw and PrepareTextLocation use the same placement rule, so each
 * click area covers its drawn label.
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
using FENDATIX.Wood.Global;
using FENDATIX.FlexiRoof.DvxControls.Components;

#endregion


namespace FENDATIX.FlexiRoof.DvxControls.Entities.Dimensions  {
    public class DvDimLeader : DvLine {

        #region -----< Internal data >-------

        /// <summary>
        /// Line pen in LineColor, used for the leader line, the underlines and the connectors.
        /// </summary>
        Pen p;
        Pen pg;
        /// <summary>
        /// Brush in the line pen's colour, built at the end of LoadData.
        /// </summary>
        SolidBrush pb;
        /// <summary>
        /// Used both to measure and to draw, so click areas match the drawn labels' size.
        /// </summary>
        protected Font font = new Font("Arial", 16, GraphicsUnit.Pixel);
        DvView view;
        /// <summary>
        /// Set from EndPoint by PrepareTextLocation, and only when Param is set; Draw reads it
        /// under the same condition.
        /// </summary>
        DvPoint TextPosition;

       
        #endregion

        #region -----< Constructor >
        public DvDimLeader (DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package) {
            LoadData(dvview, xml, props, package);
        }
        #endregion

        #region -----< Public properties >----

        public Color ExtLineColor { get; set; }
        public DvDimAlign Align { get; set; }
        public Boolean ArrowsOutside { get; set; }
        public float ArrowsOutsideLimit { get; set; }
        public string TextOutside { get; set; }

        

        /// <summary>
        /// Label formats, one per parameter; %s is replaced by the value, and a null or empty entry
        /// shows the bare value.
        /// </summary>
        public string[] Text { get; set; }


        public DvPoint DimPoint { get; set; }
        public string ToolTip { get; set; }
        public Boolean Locked { get; set; }
        public float TextDisplacement { get; set; }
        /// <summary>
        /// Parameters named in param-name, in order; null when that name list is empty.
        /// </summary>
        public DvProperty[] Param { get; set; }
        public Color TextColor { get; set; }
        /// <summary>
        /// One click rectangle per Param entry, in the same order; null when there is no Param.
        /// </summary>
        public DvClickRectangleArea[] EditButton { get; protected set; }
        public float TextLineDistance { get; set; }
        public string EditMode { get; set; }

        public float EditWidth { get; set; }
        #endregion

        #region -----< Draw >
        public override void Draw (Graphics g, bool showDims, bool showClicks) {

            if (!showDims)
                return;

            g.DrawLine(p, this.StartPoint.Point, this.EndPoint.Point);

            // fl is true when DimPoint lies left of EndPoint; labels then extend left from the
            // text position, otherwise right.
            Boolean fl = false;
            if (DimPoint.X < EndPoint.X) {
                fl = true;
            }
            if (Param != null) {
                for (int k = 0; k < Param.Length; k++) {
                    string s = Text[k];
                    if (!String.IsNullOrEmpty(s)) {
                        s = s.Replace("%s", Param[k].Value.ToString());
                    } else {
                        s = Param[k].Value.ToString();
                    }
                    SizeF ssize = g.MeasureString(s, font);

                    Bitmap bmp = new Bitmap((int)ssize.Width, (int)ssize.Height);
                    Graphics gtext = Graphics.FromImage(bmp);
                    gtext.Clear(Color.Transparent);
                    // Y is inverted, and X too when the view mirrors; the translation by the text
                    // size keeps the inverted glyphs inside the bitmap.
                    gtext.Transform = new Matrix(view.MirrorY ? -1 : 1, 0, 0, -1, 0, 0);
                    gtext.TranslateTransform(view.MirrorY ? -ssize.Width : 0, -ssize.Height);
                    using (SolidBrush textBrush = new SolidBrush(Color.FromArgb(0, 255, 0))) {
                        gtext.DrawString(s, font, textBrush, 0, 0);
                    }
                    gtext.Dispose();

                    if (fl) {
                        // Label k is offset by k label heights; for example, k = 2 with 18-pixel
                        // text sits 36 lower in Y, its underline at EndPoint.Y - 36 runs the
                        // label's width leftward, and a vertical connector joins it to EndPoint.
                        g.DrawImage(bmp, new PointF(TextPosition.X - ssize.Width, TextPosition.Y - k * ssize.Height));
                        int y = (int)(EndPoint.Y - k * ssize.Height);
                        g.DrawLine(p, new Point((int)EndPoint.X, y), new Point((int)(EndPoint.X - ssize.Width), y));
                        g.DrawLine(p, this.EndPoint.Point, new Point((int)EndPoint.X, y));
                    } else {
                        // Same as the branch above, except the label starts at TextPosition and
                        // its underline runs rightward.
                        g.DrawImage(bmp, new PointF(TextPosition.X, TextPosition.Y - k * ssize.Height));
                        int y = (int)(EndPoint.Y - k * ssize.Height);
                        g.DrawLine(p, new Point((int)EndPoint.X, y), new Point((int)(EndPoint.X + ssize.Width), y));
                        g.DrawLine(p, this.EndPoint.Point, new Point((int)EndPoint.X, y));
                    }
                    bmp.Dispose();
                }
            }
        }
        #endregion

        #region -----< LoadData >
        public override void LoadData (DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package) {

            // Base loading runs first; any LineColor it sets is replaced further down by the
            // view's DimLineColor.
            base.LoadData(dvview, xml, props, package);
            view = dvview;
            
            // Each optional element falls back to a view colour or a fixed default when absent;
            // boolean flags are true only for the exact string "true".
            ExtLineColor = xml["ext-line-color"] != null ? DvColor.Parse(xml["ext-line-color"].Attributes["value"].Value) : dvview.DimExtLineColor;
            // The align value is upper-cased before enum parsing, so "top" matches TOP.
            Align = xml["align"] != null ? (DvDimAlign)Enum.Parse(typeof(DvDimAlign), (xml["align"].Attributes["value"].Value).ToUpper()) : DvDimAlign.TOP;
            ArrowsOutside = xml["arrows-outside"] != null ? xml["arrows-outside"].Attributes["value"].Value == "true" ? true : false : false;
            ArrowsOutsideLimit = xml["arrows-outside-limit"] != null ? Globals.ParseFloat(xml["arrows-outside-limit"].Attributes["value"].Value) : 10.0f;
            TextOutside = xml["text-outside"] != null ? xml["text-outside"].Attributes["value"].Value : "";

            StartPoint = new DvPoint(xml["start-point"]);
            EndPoint = new DvPoint(xml["end-point"]);
            DimPoint = new DvPoint(xml["dim-point"]);
            ToolTip = xml["tooltip-text"] != null ? xml["tooltip-text"].Attributes["value"].Value : "";
            Locked = xml["locked"] != null ? xml["locked"].Attributes["value"].Value == "true" ? true : false : false;
            TextDisplacement = xml["text-displacement"] != null ? Globals.ParseFloat(xml["text-displacement"].Attributes["value"].Value) : 10.0f;
            // The param-name element must exist; an empty value leaves Param null, so no labels or
            // click areas are made.
            if (xml["param-name"].Attributes["value"].Value != "") {
                String[] e = xml["param-name"].Attributes["value"].Value.Split('|');
                String[] editWidth = null;
                // edit-width is a parallel '|' list. Each entry that parses as an int becomes that
                // parameter's EdithWith and other entries give -1, while parameters past the
                // list's end keep their current value: names a|b|c with widths 40|x give 40, -1
                // and unchanged. Without the attribute, every parameter gets -1.
                if (xml["param-name"].Attributes["edit-width"] != null) {
                    editWidth = xml["param-name"].Attributes["edit-width"].Value.Split('|');
                }
                Param = new DvProperty[e.Length];
                for (int k = 0; k < e.Length; k++) {
                    string p = e[k];
                    // Each name must exist in props; the entry is cast to DvProperty.
                    Param[k] = (DvProperty)props[p];
                    if (editWidth != null) {
                        if (k < editWidth.Length) {
                            int eh;
                            if (int.TryParse(editWidth[k], out eh)) {
                                Param[k].EdithWith = eh;
                            } else {
                                Param[k].EdithWith = -1;
                            }
                        }
                    } else {
                        Param[k].EdithWith = -1;
                    } 
                }
            }
            // Without a text element every format is null, so each label shows its bare value.
            if (xml["text"] != null) {
                Text = xml["text"].Attributes["value"].Value.Split('|');
            } else {
                Text = new string[Param != null ? Param.Length : 0];
            }
           
            TextColor = xml["text-color"] != null ? DvColor.Parse(xml["text-color"].Attributes["value"].Value) : dvview.DimTextColor;
            LineColor = dvview.DimLineColor;
            // Read from the same text-displacement element as TextDisplacement.
            TextLineDistance = xml["text-displacement"] != null ? Globals.ParseFloat(xml["text-displacement"].Attributes["value"].Value) : 10.0f;
            EditMode = xml["param-name"] != null ? xml["param-name"].Attributes["edit-mode"].Value : "";
            EditWidth = xml["line-weight"] != null ? Globals.ParseFloat(xml["line-weight"].Attributes["value"].Value) : 10.0f;

            // Must run before PrepareTextLocation, which fills the rectangles made here.
            CreateEditButton(dvview, xml, props, package);
            PrepareTextLocation();

            // Pens are built last, once LineColor has its final value.
            p = new Pen(LineColor);
            p.Width = LineWeight;
            p.DashStyle = LineStyle;

            pg = new Pen(Color.Gray);
            pg.Width = LineWeight;
            pg.DashStyle = LineStyle;

            pb = new SolidBrush(p.Color);
            
        }
        #endregion

        #region -----< CreateEditButton >
        /// <summary>
        /// Returns early when there are no parameters, leaving EditButton null. Otherwise each
        /// rectangle starts closed and empty, is bound to its parameter and this entity, is
        /// registered in the view's clickable package and is hooked to EditButton_Click.
        /// </summary>
        protected virtual void CreateEditButton(DvView dvview, XmlElement xml, DvPropertiesList props, DvPackage package) {
            if (Param == null) {
                return;
            }

            EditButton = new DvClickRectangleArea[Param.Length];

            for (int k = 0; k < Param.Length; k++) {
                EditButton[k] = new DvClickRectangleArea();
                EditButton[k].Polyline = new DvPolyline();
                EditButton[k].Polyline.Closed = true;
                EditButton[k].Rotation = 0;

                EditButton[k].Param = Param[k];
                EditButton[k].Visibility = new DvVisibility(null, props);
                EditButton[k].ParentPackage = ParentPackage;
                EditButton[k].ParentEntity = this;
                dvview.ClickablePackage.Entities.Add(EditButton[k]);
                EditButton[k].Click += new DvClickShapeArea.DvClickAreaEventHandler(EditButton_Click);
            }
        }
        #endregion

        #region -----< ButtonClick Events >
        void EditButton_Click(DvClickShapeArea area) {
            
        }
        #endregion

        #region -----< PrepareTextLocation >
        /// <summary>
        /// Measures each label on a scratch 100x100 bitmap, gives its click rectangle a label-sized
        /// outline from (0,0), sets its base point by the same left/right and k-height rule Draw
        /// uses, then builds the click polygon.
        /// </summary>
        protected void PrepareTextLocation() {
            Bitmap bmp;
            Graphics g;

            bmp = new Bitmap(100, 100);
            g = Graphics.FromImage(bmp);

            if (Param != null) {
                
                for (int k = 0; k < Param.Length; k++) {
                    string s = Text[k];
                    if (!String.IsNullOrEmpty(s)) {
                        s = s.Replace("%s", Param[k].Value.ToString());
                    } else {
                        s = Param[k].Value.ToString();
                    }
                    SizeF ssize = g.MeasureString(s, font);

                    // Labels are anchored at EndPoint.
                    TextPosition = this.EndPoint;
                    EditButton[k].Polyline.AddPoint(new DvPoint(0, 0));
                    EditButton[k].Polyline.AddPoint(new DvPoint(ssize.Width, 0));
                    EditButton[k].Polyline.AddPoint(new DvPoint(ssize.Width, ssize.Height));
                    EditButton[k].Polyline.AddPoint(new DvPoint(0, ssize.Height));
                    
                    
                    // Example: with DimPoint left of EndPoint, TextPosition (200,100), a 60 by 18
                    // label and k = 1, the base point is (140, 82), matching where Draw puts that
                    // label.
                    if (DimPoint.X < EndPoint.X) {
                        EditButton[k].BasePoint = new DvPoint(TextPosition.X - ssize.Width, TextPosition.Y - k * ssize.Height);
                    }
                    else {
                        EditButton[k].BasePoint = new DvPoint(TextPosition.X, TextPosition.Y - k * ssize.Height);
                    }
                    EditButton[k].CreateClickPoly();
                }
            }
        }
        #endregion

    }
}
