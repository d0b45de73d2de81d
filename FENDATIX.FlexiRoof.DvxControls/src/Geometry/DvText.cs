/*
 * Draws a text label read from XML. It can show the value of a bound property, and it can own a
 * clickable edit box sized to that value. LoadData reads the font, color and other options with
 * defaults, binds Param when props contains it, and for editable texts creates an EditButton in
 * the view's clickable package. Each change to Param re-measures the value and reshapes the
 * button. Draw substitutes the value into the text and paints it through an offscreen bitmap,
 * flipped to match the view.
 */
namespace FENDATIX.FlexiRoof.DvxControls.Entities.Geometry
{
    using System;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
    using FENDATIX.Wood.Global;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using FENDATIX.FlexiRoof.DvxControls.Entities.Clickable;
    using FENDATIX.FlexiRoof.DvxControls.Components;

    public class DvText : DvEntity
    {
        /// <summary>
        /// Editable starts false so that LoadData can set it to true only when an edit-mode
        /// attribute exists.
        /// </summary>
        public DvText(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            this.Editable = false;
            this.LoadData(dvview, xml, props, package);
        }

        /// <summary>
        /// Texto raw
        /// </summary>
        public string Text
        {
            get;
            set;
        }

        /// <summary>
        /// Nombre
        /// </summary>
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// Fuente
        /// </summary>
        public Font TextFont
        {
            get; set;
        }

        /// <summary>
        /// Color
        /// </summary>
        public Color TextColor
        {
            get;
            set;
        }

        /// <summary>
        /// Alineacion del texto
        /// </summary>
        public string TextAlign
        {
            get; set;
        }

        /// <summary>
        /// Nombre del parametro asociado
        /// </summary>
        public DvProperty Param
        {
            get;
            set;
        }

        public float TextWidth
        {
            get;
            set;
        }

        public float TextHeight
        {
            get;
            set;
        }
        public bool Editable
        {
            get; set;
        }

        public string EditMode
        {
            get; set;
        }

        public float EditWidth
        {
            get; set;
        }

        public string ToolTip
        {
            get; set;
        }

        public bool Locked
        {
            get; set;
        }

        public float Displacement
        {
            get; set;
        }
        private DvView view;
        public override void LoadData(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            // Stored first, because Draw reads view.MirrorY.
            this.view = dvview;
            base.LoadData(dvview, xml, props, package);

            // Text
            string rawtext = xml["text"] != null ? xml["text"].Attributes["value"].Value : "";
            this.Text = rawtext;

            // Font
            string fontname = xml["font"] != null ? xml["font"].Attributes["value"].Value : "Arial";
            // The size is in pixels, because the Font below uses GraphicsUnit.Pixel. The default
            // is 12.
            float fontsize = xml["size"] != null ? Globals.ParseFloat(xml["size"].Attributes["value"].Value) : 12;
            bool bold = xml["bold"] != null ? xml["bold"].Attributes["value"].Value == "true" ? true : false : false;
            bool italic = xml["italic"] != null ? xml["italic"].Attributes["value"].Value == "true" ? true : false : false;
            bool underline = xml["underline"] != null ? xml["underline"].Attributes["value"].Value == "true" ? true : false : false;
            float angle = xml["angle"] != null ? Globals.ParseFloat(xml["angle"].Attributes["value"].Value) : 0;
            this.Rotation = angle;
            FontStyle fs = FontStyle.Regular;
            if (bold)
                fs |= FontStyle.Bold;
            if (italic)
                fs |= FontStyle.Italic;
            if (underline)
                fs |= FontStyle.Underline;
            // Bold, italic and underline are combined as flags. For example, bold and underline
            // give Bold | Underline.
            this.TextFont = new Font(fontname, fontsize, fs, GraphicsUnit.Pixel);

            // Color
            this.TextColor = xml["color"] != null ? DvColor.Parse(xml["color"].Attributes["value"].Value) : System.Drawing.Color.White;

            // Alineacion
            this.TextAlign = xml["text-align"] != null ? xml["text-align"].Attributes["value"].Value : "";

            // Parametro
            if (xml["param-name"] != null)
            {
                // When the name is not in props, Param stays null. An edit button is still
                // created, but it is never given a shape.
                string paramname = xml["param-name"].Attributes["value"].Value;
                if (props.ContainsKey(paramname))
                {
                    this.Param = props[paramname];
                    this.Param.ValueSet += Param_ValueSet;
                }
                // Only the presence of the edit-mode attribute matters here; its value is not
                // read.
                if (xml["param-name"].Attributes["edit-mode"] != null)
                {
                    this.Editable = true;
                    CreateEditButton( dvview,xml, props, package);
                }
            }

            this.ToolTip = xml["tooltip-text"] != null ? xml["tooltip-text"].Attributes["value"].Value : "";
            this.Locked = xml["locked"] != null ? xml["locked"].Attributes["value"].Value == "true" ? true : false : false;
            // Defaults to 12 when the element is missing.
            this.Displacement = xml["displacement"] != null ? Globals.ParseFloat(xml["displacement"].Attributes["value"].Value) : 12;
        }

        /// <summary>
        /// Keeps the edit box as wide as the newly set value.
        /// </summary>
        void Param_ValueSet(object sender, EventArgs e)
        {
            PrepareTextLocation();
        }

        public DvClickRectangleArea EditButton
        {
            get;
            private set;
        }

        private void CreateEditButton(DvView dvview, System.Xml.XmlElement xml, DvPropertiesList props, DvPackage package)
        {
            // Rotation is already set from the angle element at this point, so the button gets the
            // same rotation as the text.
            this.EditButton = new DvClickRectangleArea();
            // PrepareTextLocation replaces this polyline with a new, open one. The hit test still
            // treats the four corners as a closed ring.
            this.EditButton.Polyline.Closed = true;
            this.EditButton.Rotation = this.Rotation;
            this.EditButton.BasePoint = this.BasePoint;
            this.EditButton.Param = this.Param;
            this.EditButton.Visibility = new DvVisibility(null, props);
            this.EditButton.ParentPackage = this.ParentPackage;
            this.EditButton.ParentEntity = this;
            // Added to the view's clickable package, which owns it from then on; this text only
            // keeps a reference.
            dvview.ClickablePackage.Entities.Add(this.EditButton);
            this.PrepareTextLocation();
        }

        private void PrepareTextLocation()
        {
            // A scratch bitmap supplies a Graphics to measure with before any real drawing
            // happens.
            Graphics g1 = Graphics.FromImage(new Bitmap(100, 100));
            string text;
            // Returns early for texts without a bound property or without an edit button.
            if (Param != null && this.EditButton != null)
            {
                text = Param.Value.ToString();
            }
            else
                return;
            SizeF textSize = g1.MeasureString(text, TextFont);
            // Zero sizes fall back to 20, so an empty value still has a box to click. For example,
            // a measured size of 0 by 14 gives a box of 20 by 14.
            float width = textSize.Width == 0 ? 20 : textSize.Width;
            float height = textSize.Height == 0 ? 20 : textSize.Height;

            this.EditButton.Polyline = new DvPolyline();
            this.EditButton.Polyline.AddPoint(new DvPoint(0,0));
            this.EditButton.Polyline.AddPoint(new DvPoint(width, 0));
            this.EditButton.Polyline.AddPoint(new DvPoint(width, height));
            this.EditButton.Polyline.AddPoint(new DvPoint(0, height));
            // Rebuilds ClickablePoly so the rectangle from (0,0) to (width,height) is rotated and
            // moved to BasePoint.
            this.EditButton.CreateClickPoly();
        }

        public override void Draw(Graphics g, bool showDims, bool showClicks)
        {
            // Texto
            string textToDraw = "";
            // Every "%s" in Text is replaced with the value. For example, "L = %s mm" with the
            // value 120 gives "L = 120 mm". An empty Text shows the bare value.
            if (Param != null)
            {
                if (Text != "")
                    textToDraw = Text.Replace("%s", Param.Value.ToString());
                else
                    textToDraw = Param.Value.ToString();
            }
            else
            {
                textToDraw = Text;
            }

            SizeF textSize = g.MeasureString(textToDraw, this.TextFont);
            // Nothing is drawn when the text measures zero in either direction.
            if (textSize.Height != 0 && textSize.Width != 0)
            {
                // The bitmap is sized to the measured text, truncated to whole pixels, and the
                // bitmap, graphics and brush are disposed after use.
                using (Bitmap bitmap = new Bitmap((int)textSize.Width, (int)textSize.Height))
                using (Graphics graph = Graphics.FromImage(bitmap))
                using (SolidBrush brush = new SolidBrush(this.TextColor))
                {
                    graph.Clear(Color.Transparent);
                    // Flips Y, and also X when the view's MirrorY is set.
                    graph.Transform = new Matrix(this.view.MirrorY ? -1:1, 0, 0, -1, 0, 0);
                    // Shifts the drawing so that, after the flip, the glyphs land inside the
                    // bitmap. Y from 0 to h maps to -h to 0 and then to 0 to h, and X does the
                    // same when mirrored.
                    graph.TranslateTransform(this.view.MirrorY ? -textSize.Width : 0, -textSize.Height);
                    graph.DrawString(textToDraw, this.TextFont, brush, 0, 0);
                    g.DrawImage(bitmap, 0, 0);
                }
            }
        }
    }
}
