/*
 * A WinForms control that loads a drawing from XML, plus an optional key=value cfg file, and
 * paints it through one transform matrix. LoadXml must run first: it resets the layer lists, reads
 * the settings, builds packages per layer and flattens them into the list that Paint draws. The
 * matrix flips Y, can mirror X, shifts by Base and scales, and is rebuilt whenever any of these
 * change. Mouse moves are mapped back to drawing coordinates to hover-test click areas. A click
 * area's Click event can raise ClickOnItem and, unless cancelled, open an edit box that stays
 * tracked until OK or close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.FlexiRoof.DvxControls.Entities;
using System.Drawing.Drawing2D;
using System.Drawing;
using FENDATIX.Wood.Global;
using System.Xml;
using FENDATIX.FlexiRoof.DvxControls.Entities.Geometry;
using FENDATIX.FlexiRoof.DvxControls.Entities.Properties;
using FENDATIX.FlexiRoof.DvxControls.Entities.Clickable;
using System.ComponentModel;
using System.IO;

namespace FENDATIX.FlexiRoof.DvxControls.Components {
    public enum EditMode { Text, Material, Code }
    public class DvView : UserControl {
        private ContextMenuStrip contextMenuStrip1;
        private IContainer components;
        private ToolStripMenuItem btnShowClick;
        /// <summary>
        /// Backing field for MirrorY.
        /// </summary>
        private bool mirrory;
        private bool showclick;
        /// <summary>
        /// Maps drawing coordinates to control pixels; assigned only by PrepareMatrix and read by
        /// the paint, hover and edit box placement code.
        /// </summary>
        private Matrix transmatrix;
        /// <summary>
        /// Click area currently under the pointer and highlighted, or null when none.
        /// </summary>
        protected DvClickShapeArea MouseOvered;
        /// <summary>
        /// Base as it was when the left button went down; panning adds the drag offset to these.
        /// </summary>
        private float baseoffx, baseoffy;
        /// <summary>
        /// Base as read from the XML; CountScale rescales from these so repeated refits do not
        /// compound.
        /// </summary>
        private float loadbasex, loadbasey;
        /// <summary>
        /// True from left button down until any button up; while set, mouse moves pan instead of
        /// hover-testing.
        /// </summary>
        private bool mdown;
        /// <summary>
        /// Pointer position at left button down, the origin of the pan offset.
        /// </summary>
        private Point pointbase;
        /// <summary>
        /// True only while the pointer is inside the control, so wheel zoom works only there.
        /// </summary>
        private bool allowweel;

        public DvView() {
            AllowClick = true;
            ShowDims = true;
            ShowClickableAreas = false;
            AllowPan = false;
            AllowZoom = false;
            InitializeComponent();
            // The wheel handler is attached here because InitializeComponent does not wire it.
            MouseWheel += new MouseEventHandler(DvView_MouseWheel);
        }
        /// <summary>
        /// Reads the XML, then looks for a companion file whose name is the full path with "cfg"
        /// appended, so "roof.xml" pairs with "roof.xmlcfg". Each non-blank line is split on '='
        /// and used only if it gives exactly two parts, so "a=b=c" is skipped. Quotes are trimmed
        /// from the value: width="120" gives key width, value 120. Spaces around '=' stay in the
        /// key and value. A repeated key throws from Dictionary.Add.
        /// </summary>
        public void LoadXml(string file) {
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            Dictionary<string, string> cfg = new Dictionary<string, string>();
            if (System.IO.File.Exists(file + "cfg")) {
                StreamReader sr = new StreamReader(file + "cfg");
                while(!sr.EndOfStream) {
                    string line = sr.ReadLine().Trim();
                    if(line!="") {
                        string[] l1 = line.Trim().Split(new char[]{'='});
                        if(l1.Length==2) {
                            cfg.Add(l1[0], l1[1].Trim(new char[]{'"'}));
                        }
                    }
                }
                sr.Close();
            }
            LoadXml(xml, cfg);
        }

        /// <summary>
        /// Same as the one-argument overload, but the caller supplies cfg and no companion file is
        /// read.
        /// </summary>
        public void LoadXml(string file, Dictionary<string, string> cfg) {
            XmlDocument xml = new XmlDocument();
            xml.Load(file);
            LoadXml(xml, cfg);
        }
        /// <summary>
        /// The package LoadXml creates before any XML packages, so it is always first in
        /// CLICKAREAS; it throws while Layers is null.
        /// </summary>
        public DvPackage ClickablePackage { get { return Layers[DvLayer.CLICKAREAS][0]; } }

        public bool AllowZoom {
            get;
            set;
        }

        public bool AllowPan {
            get;
            set;
        }

        /// <summary>
        /// Reports whether any context menu is attached.
        /// </summary>
        public bool AllowContextMenu {
            get {
                if(ContextMenuStrip == null)
                    return false;
                else
                    return true;
            }
            set {
                if(value) {
                    // A menu the caller assigned is kept; only when none is attached is the
                    // built-in one restored.
                    if (ContextMenuStrip == null)
                        ContextMenuStrip = contextMenuStrip1;
                } else {
                    ContextMenuStrip = null;
                }
            }
        }
        /// <summary>
        /// Sets countscale so the first paint refits the drawing, and SetLayers discards whatever
        /// was loaded before. Without a "detail" root element the layers stay empty and nothing is
        /// drawn. Each setting is read from the "value" attribute of a child element; an absent
        /// element gives the default, but a present element without that attribute throws.
        /// </summary>
        public void LoadXml(XmlDocument xml, Dictionary<string, string> cfg) {
            countscale = true;
            SetLayers();
            XmlElement detail = xml["detail"];
            if (detail != null) {
                // properties
                Properties = new DvPropertiesList(detail["params"], cfg);
                // Base is set before MirrorY, whose setter rebuilds the matrix from Base.
                Base = new DvPoint(detail["base"]);
                loadbasex = Base.X;
                loadbasey = Base.Y;
                // Only the exact text "true" enables it; a missing element also means true.
                AutoFit = detail["auto-fit"] != null ? (detail["auto-fit"].Attributes["value"].Value == "true" ? true : false) : true;
                // A missing width or height leaves 0, which makes CountScale divide by zero.
                DWidth = detail["width"] != null ? Globals.ParseFloat(detail["width"].Attributes["value"].Value) : 0;
                DHeight = detail["height"] != null ? Globals.ParseFloat(detail["height"].Attributes["value"].Value) : 0;
                DimArrowSize = detail["dim-arrow-size"] != null ? Globals.ParseFloat(detail["dim-arrow-size"].Attributes["value"].Value) : 5;
                DimRefOverlap = detail["dim-ref-overlap"] != null ? Globals.ParseFloat(detail["dim-ref-overlap"].Attributes["value"].Value) : 5;
                DimTextGap = detail["dim-text-gap"] != null ? Globals.ParseFloat(detail["dim-text-gap"].Attributes["value"].Value) : 5;
                DimFontName = detail["dim-font-name"] != null ? detail["dim-font-name"].Attributes["value"].Value : "Arial";
                DimTextSize = detail["dim-text-size"] != null ? Globals.ParseFloat(detail["dim-text-size"].Attributes["value"].Value) : 12;
                DimTextColor = detail["dim-text-color"] != null ? DvColor.Parse(detail["dim-text-color"].Attributes["value"].Value) : Color.FromArgb(0, 255, 0);
                DimLineColor = detail["dim-line-color"] != null ? DvColor.Parse(detail["dim-line-color"].Attributes["value"].Value) : Color.Yellow;
                DimExtLineColor = detail["dim-extline-color"] != null ? DvColor.Parse(detail["dim-extline-color"].Attributes["value"].Value) : Color.LightGray;
                EditHighlightColor = detail["dim-highlight-color"] != null ? DvColor.Parse(detail["dim-highlight-color"].Attributes["value"].Value) : Color.FromArgb(30, Color.White);
                DimArrowOutsideLimit = detail["dim-arrow-outside-limit"] != null ? Globals.ParseFloat(detail["dim-arrow-outside-limit"].Attributes["value"].Value) : 5;
                // Goes through the MirrorY setter, which rebuilds the matrix and refreshes; the
                // current value is kept when the element is absent.
                MirrorY = detail["mirror-y"] != null ? (detail["mirror-y"].Attributes["value"].Value == "true" ? true : false) : MirrorY;
                List<string> staticpackages = new List<string>();
                LoadStaticPackages(detail, staticpackages);
                // clickable area package
                DvPackage clickablepackage = new DvPackage();
                clickablepackage.Layer = DvLayer.CLICKAREAS;
                clickablepackage.Name = "clickable";
                clickablepackage.Showed = true;
                clickablepackage.Static = true;
                clickablepackage.Visibility = new DvVisibility(null, Properties);
                Layers[DvLayer.CLICKAREAS].Add(clickablepackage);
                // packages
                XmlElement packages = detail["packages"];
                if (packages != null) {
                    foreach (XmlElement p in packages.GetElementsByTagName("package")) {
                        DvPackage pack = new DvPackage(this, p, Properties, staticpackages);
                        Packages.Add(pack);
                        Layers[pack.Layer].Add(pack);
                    }
                }
                // clickable areas
                XmlElement objects = detail["dynamic-objects"];
                if (objects != null) {

                    foreach (XmlElement ca in objects.GetElementsByTagName("click-shape")) {
                        DvClickShapeArea dvca = new DvClickShapeArea(this, ca, Properties, Layers[DvLayer.CLICKAREAS][0]);
                        Layers[DvLayer.CLICKAREAS][0].Entities.Add(dvca);
                    }
                    foreach (XmlElement ca in objects.GetElementsByTagName("click-rectangle")) {
                        DvClickRectangleArea dvca = new DvClickRectangleArea(this, ca, Properties, Layers[DvLayer.CLICKAREAS][0]);
                        Layers[DvLayer.CLICKAREAS][0].Entities.Add(dvca);
                    }
                }
                // Only areas linked to a parent entity get the click handler that opens an edit
                // box.
                foreach (DvClickShapeArea dvca in ClickablePackage.Entities) {
                    if (dvca.ParentEntity != null) {
                        dvca.Click += new DvClickShapeArea.DvClickAreaEventHandler(dvca_Click);
                    }
                }
                // Paint draws this flat list in sequence, so the enumeration order of Layers.Keys
                // decides which package lies on top.
                foreach (DvLayer l in Layers.Keys) {
                    List<DvPackage> lp = Layers[l];
                    this.packages.AddRange(lp.AsEnumerable());
                }
                Refresh();
            }
        }

        public event CancelEventHandler ClickOnItem;
        /// <summary>
        /// The area's parameter name is passed to ClickOnItem as the sender; a handler that sets
        /// Cancel stops the built-in editor. An area that already has an open box is ignored.
        /// </summary>
        private void dvca_Click(DvClickShapeArea area) {
            CancelEventArgs e = new CancelEventArgs(false);
            if (ClickOnItem != null)
                ClickOnItem(area.Param.Name, e);
            // this event can be used to do any work and after then set Cancel = true if do own dvea
            if (e.Cancel) {
                return;
            }
            // do dvea
            if (!editboxes.ContainsKey(area)) {
                EditMode em = EditMode.Text;
                // Case-insensitive substring test with "code" checked first: "RoofCode" gives
                // Code, "material_code" also gives Code, "MaterialTop" gives Material, anything
                // else Text.
                if (area.Param.Name.ToLower().Contains("code")){
                    em = EditMode.Code;
                } else if (area.Param.Name.ToLower().Contains("material")) {
                    em = EditMode.Material;
                }
                DvEditBox eb = new DvEditBox(em);
                eb.Property = area.Param;
                eb.CloseEditor += new EventHandler(eb_CloseEditBox);
                eb.GoMeasure += new EventHandler(eb_GoMeasure);
                eb.SetImageAndToolTip();
                eb.OK += new EventHandler(eb_Ok);
                // The area's base point is in drawing units; transmatrix turns it into control
                // pixels for the box location.
                Point[] p = new Point[1] { new Point((int)area.BasePoint.X,(int)area.BasePoint.Y)};
                transmatrix.TransformPoints(p);
                eb.Location = p[0];
                editboxes.Add(area, eb);
                this.Controls.Add(eb);
                eb.FocusTextBox();
            }
        }

        /// <summary>
        /// Forwards the edited parameter's name and "angular" or "linear" to GoMeasure listeners.
        /// </summary>
        private void eb_GoMeasure(object sender, EventArgs e) {
            DvEditBox dveb=(DvEditBox)sender;
            if (GoMeasure != null) {
                GoMeasure(dveb.Property.Name, dveb.Property.Angular ? "angular" : "linear");
            }
        }
        /// <summary>
        /// Collects the "value" attribute of each item under static-objects/package-names; if
        /// either level is missing the list stays empty.
        /// </summary>
        private void LoadStaticPackages(XmlElement detail, List<string> staticpackages) {
            if (detail["static-objects"] != null) {
                if (detail["static-objects"]["package-names"] != null) {
                    foreach (XmlElement pn in detail["static-objects"]["package-names"].GetElementsByTagName("item")) {
                        staticpackages.Add(pn.Attributes["value"].Value);
                    }
                }
            }
        }
        /// <summary>
        /// Creates fresh package lists and one empty list per layer from BACKGROUND to CLICKAREAS
        /// in enum order; HIGHLIGHT gets no entry.
        /// </summary>
        private void SetLayers() {
            Packages = new List<DvPackage>();
            packages = new List<DvPackage>();
            Layers = new Dictionary<DvLayer, List<DvPackage>>();
            Layers.Add(DvLayer.BACKGROUND, new List<DvPackage>());
            Layers.Add(DvLayer.L1, new List<DvPackage>());
            Layers.Add(DvLayer.L2, new List<DvPackage>());
            Layers.Add(DvLayer.L3, new List<DvPackage>());
            Layers.Add(DvLayer.L4, new List<DvPackage>());
            Layers.Add(DvLayer.L5, new List<DvPackage>());
            Layers.Add(DvLayer.L6, new List<DvPackage>());
            Layers.Add(DvLayer.L7, new List<DvPackage>());
            Layers.Add(DvLayer.L8, new List<DvPackage>());
            Layers.Add(DvLayer.L9, new List<DvPackage>());
            Layers.Add(DvLayer.L10, new List<DvPackage>());
            Layers.Add(DvLayer.L11, new List<DvPackage>());
            Layers.Add(DvLayer.L12, new List<DvPackage>());
            Layers.Add(DvLayer.L13, new List<DvPackage>());
            Layers.Add(DvLayer.L14, new List<DvPackage>());
            Layers.Add(DvLayer.L15, new List<DvPackage>());
            Layers.Add(DvLayer.L16, new List<DvPackage>());
            Layers.Add(DvLayer.FOREGROUND, new List<DvPackage>());
            Layers.Add(DvLayer.TEXT, new List<DvPackage>());
            Layers.Add(DvLayer.CLICKAREAS, new List<DvPackage>());
        }
        /// <summary>
        /// Holds only the packages read from XML, while the private packages list also holds the
        /// clickable package.
        /// </summary>
        public List<DvPackage> Packages { get; private set; }
        public Dictionary<DvLayer, List<DvPackage>> Layers { get; private set; }
        //properties
        private Dictionary<DvClickShapeArea, DvEditBox> editboxes = new Dictionary<DvClickShapeArea, DvEditBox>();

        public DvPropertiesList Properties { get; set; }
        public DvPoint Base { get; set; }
        public bool AutoFit { get; set; }
        public float DWidth { get; set; }
        public float DHeight { get; set; }
        public bool MirrorY {
            get { return mirrory; }
            set {
                mirrory = value;
                // PrepareMatrix reads Base, which exists only after a load.
                if (Layers!=null)
                    PrepareMatrix();
                Refresh();
            }
        }
        public float DimArrowSize { get; set; }
        public float DimRefOverlap { get; set; }
        public float DimTextGap { get; set; }
        public string DimFontName { get; set; }
        public float DimTextSize { get; set; }
        public Color DimTextColor { get; set; }
        public Color DimLineColor { get; set; }
        public Color DimExtLineColor { get; set; }
        public float DimArrowOutsideLimit { get; set; }
        public Color EditHighlightColor { get; set; }
        public event EventHandler ShowClickAreasChanged;
        /// <summary>
        /// ShowClickAreasChanged is raised on every set, even when the value does not change.
        /// </summary>
        public bool ShowClickableAreas {
            get { return showclick; }
            set {
                showclick = value;
                if (ShowClickAreasChanged != null)
                    ShowClickAreasChanged(this, new EventArgs());
            }
        }

        public bool ShowDims { get; set; }
        public bool AllowClick { get; set; }
        // scale
        private float xscale = 1;
        private float yscale = 1;
        /// <summary>
        /// When true, the next paint refits the scale; set by LoadXml, Resize and a middle
        /// double-click.
        /// </summary>
        private bool countscale = true;

        /// <summary>
        /// All packages of all layers in drawing order, built by LoadXml.
        /// </summary>
        private List<DvPackage> packages = new List<DvPackage>();

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnShowClick = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnShowClick});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(161, 48);
            // 
            // btnShowClick
            // 
            this.btnShowClick.CheckOnClick = true;
            this.btnShowClick.Name = "btnShowClick";
            this.btnShowClick.Size = new System.Drawing.Size(160, 22);
            this.btnShowClick.Text = "Show click areas";
            this.btnShowClick.Click += new System.EventHandler(this.btnShowClick_Click);
            // 
            // DvView
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.DoubleBuffered = true;
            this.Name = "DvView";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DvView_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DvView_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DvView_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DvView_MouseDown);
            this.MouseEnter += new System.EventHandler(this.DvView_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.DvView_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.DvView_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DvView_MouseUp);
            this.Resize += new System.EventHandler(this.DvView_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Every click first commits each open edit box, then passes the click to the hovered area
        /// and repaints.
        /// </summary>
        private void DvView_MouseClick(object sender, MouseEventArgs e) {
            for(int i=0;i<editboxes.Count;i++) {
                DvClickShapeArea dvca = editboxes.Keys.ElementAt(i);
                editboxes[dvca].PressEnter();
            }

            if (MouseOvered != null) {
                MouseOvered.MouseClick(e);
                Refresh();
            }
        }
        /// <summary>
        /// With Layers null, paint, resize, mouse down and hover all do nothing until the next
        /// LoadXml.
        /// </summary>
        public void Clear() {
            Layers = null;
            Packages = null;
            packages.Clear();
            Refresh();
        }

        public delegate void MouseLocationDelegate(Point p);
        public event MouseLocationDelegate MouseMovePoint;
        public string ToolTipText { get; set; }
        public event EventHandler ShowToolTip;
        public delegate void DlgGoMeasure(string paramName, string measureType);
        public event DlgGoMeasure GoMeasure;
        /// <summary>
        /// While dragging this pans and returns, so no hover test runs, even when panning is off.
        /// </summary>
        private void DvView_MouseMove(object sender, MouseEventArgs e) {
            if (mdown) {
                if (AllowPan) {
                    float offx=(float)(e.Location.X - pointbase.X);
                    // The X offset is negated when mirrored because the matrix flips X, and Y is
                    // subtracted because drawing Y points up. Example: Base (100,200), drag 10 px
                    // right and 5 px down, not mirrored, gives (110,195).
                    Base = new DvPoint(baseoffx + (MirrorY ? -offx : offx), baseoffy - (e.Location.Y - pointbase.Y));
                    PrepareMatrix();
                    Refresh();
                }
                return;
            } else {
                if (Layers == null)
                    return;
            }
            if (AllowClick) {
                Point[] p = new Point[1] { e.Location };
                // Builds the inverse of transmatrix: Translate prepends, so a pixel is first
                // shifted back by the offset and then divided by the scale. Example: height 600,
                // Base Y 0, scale 2 gives offset 600, and pixel y 500 maps to (500 - 600) / -2 =
                // 50. Elements 1 and 2 are 0 because PrepareMatrix never rotates.
                Matrix transmatrix2 = new Matrix(1.0f / transmatrix.Elements[0], transmatrix.Elements[1], transmatrix.Elements[2], 1.0f / transmatrix.Elements[3], 0, 0);
                transmatrix2.Translate(-transmatrix.OffsetX, -transmatrix.OffsetY);
                transmatrix2.TransformPoints(p);
                int x = p[0].X;
                int y = p[0].Y;
                if (MouseMovePoint != null) {
                    // Listeners receive the pointer in drawing coordinates.
                    MouseMovePoint(p[0]);
                }
                if (Layers[DvLayer.CLICKAREAS][0].Entities.Count > 0) {
                    foreach (DvClickShapeArea dvca in Layers[DvLayer.CLICKAREAS][0].Entities) {
                        // Areas are skipped if their package is hidden or not shown, their parent
                        // entity is hidden, or they are hidden themselves.
                        if (dvca.ParentPackage != null && (!dvca.ParentPackage.Visibility.Visible || !dvca.ParentPackage.Showed))
                            continue;
                        if (dvca.ParentEntity != null && !dvca.ParentEntity.Visibility.Visible)
                            continue;
                        if (!dvca.Visibility.Visible)
                            continue;
                        // The first area hit wins and ends the move handling.
                        if (MoveOverTest(dvca, e, x, y))
                            return;
                    }
                    // No visible area was hit, so any previous hover is cleared.
                    if (MouseOvered != null) {
                        MouseOvered.Highlight = false;
                        MouseOvered = null;
                        Cursor = Cursors.Arrow;
                        ToolTipText = "";
                        if (ShowToolTip != null)
                            ShowToolTip(this, new EventArgs());
                        Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// The area is tested with drawing coordinates plus the matrix. State changes and repaints
        /// happen only when the hovered area changes, so moving inside one area does not repaint.
        /// </summary>
        private bool MoveOverTest(DvClickShapeArea dvca, MouseEventArgs e, int x, int y) {
            if (dvca.MouseOverTest(new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta), transmatrix)) {
                if (MouseOvered != dvca) {
                    if (MouseOvered != null) MouseOvered.Highlight = false;
                    MouseOvered = dvca;
                    MouseOvered.Highlight = true;
                    Cursor = Cursors.Hand;
                    ToolTipText = MouseOvered.ToolTip;
                    if (ShowToolTip != null)
                        ShowToolTip(this, new EventArgs());
                    Refresh();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// The matrix is rebuilt at once with the old scale, and the refit waits for the next
        /// paint.
        /// </summary>
        private void DvView_Resize(object sender, EventArgs e) {
            if (Layers != null) {
                PrepareMatrix();
                countscale = true;
                Refresh();
            }
        }

        /// <summary>
        /// Refits first if flagged. Two passes let every text lie over every shape, whatever their
        /// layers. The surface is cleared to black regardless of BackColor.
        /// </summary>
        private void DvView_Paint(object sender, PaintEventArgs e) {
            if (Layers != null) {
                if (countscale) {
                    CountScale(DWidth, DHeight);
                    PrepareMatrix();
                    countscale = false;
                }
                e.Graphics.Clear(Color.Black);
                e.Graphics.Transform = transmatrix;
                foreach (DvPackage p in packages) {
                    if (p.Visibility.Visible && p.Showed)
                        p.Draw(e.Graphics, ShowDims, ShowClickableAreas);
                }
                foreach (DvPackage p in packages) {
                    if (p.Visibility.Visible && p.Showed)
                        p.DrawTexts(e.Graphics, ShowDims, ShowClickableAreas);
                }
            }
        }

        /// <summary>
        /// Uses the smaller of the two ratios so the drawing fits both ways without distortion.
        /// Example: 800x600 control, 400x200 drawing gives min(2,3) = 2. Base is set from the loaded
        /// base times the scale, so each refit starts from the loaded position. A zero width or height gives infinity.
        /// </summary>
        private void CountScale(float w, float h) {
            xscale = this.Width / w;
            yscale = this.Height / h;
            if (xscale < yscale)
                yscale = xscale;
            else
                xscale = yscale;
            Base.X = (int)(loadbasex * xscale);
            Base.Y = (int)(loadbasey * yscale);
        }
        /// <summary>
        /// Prepend order means a point is scaled, then shifted by Base, then by (-Width or 0,
        /// -Height), then flipped. Example: not mirrored, height 600, scale 2, Base (10,20): point
        /// (5,5) becomes (10,10), (20,30), (20,-570), then (20,570). The drawing origin sits at the
        /// bottom left, or at the right edge when mirrored.
        /// </summary>
        private void PrepareMatrix() {
            transmatrix = new Matrix((float)(MirrorY ? -1 : 1), 0.0f, 0.0f, -1.0f, 0, 0);
            transmatrix.Translate((float)(MirrorY ? -this.Width : 0), -this.Height);
            transmatrix.Translate(Base.X, Base.Y);
            transmatrix.Scale(xscale, yscale);
        }

        private void eb_Ok(object sender, EventArgs e) {
            CloseEdit(sender);
            Refresh();
        }
        private void eb_CloseEditBox(object sender, EventArgs e) {
            CloseEdit(sender);
            Refresh();
        }
        /// <summary>
        /// Drops the map entry whose box is the sender, then removes the box from the control even
        /// if no entry matched.
        /// </summary>
        private void CloseEdit(object sender) {
            for (int i = 0; i < editboxes.Count; i++) {
                DvClickShapeArea dvca = editboxes.Keys.ElementAt(i);
                if (editboxes[dvca] == (DvEditBox)sender) {
                    editboxes.Remove(dvca);
                    break;
                }
            }
            Controls.Remove((DvEditBox)sender);
        }

        /// <summary>
        /// Only the left button starts a pan; it records Base and the pointer as the drag origin.
        /// </summary>
        private void DvView_MouseDown(object sender, MouseEventArgs e) {
            if (Layers != null) {
                if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                    mdown = true;
                    baseoffx = Base.X;
                    baseoffy = Base.Y;
                    pointbase = e.Location;
                }
            }
        }

        private void DvView_MouseUp(object sender, MouseEventArgs e) {
            if (mdown) {
                mdown = false;
            }
        }

        /// <summary>
        /// Each wheel event changes the scale by a fixed 0.02, whatever the size of Delta.
        /// countscale is not set, so the zoom lasts until the next refit.
        /// </summary>
        private void DvView_MouseWheel(object sender, MouseEventArgs e) {
            if (AllowZoom && allowweel) {
                if (e.Delta > 0) {
                    xscale += 0.02f;
                    yscale += 0.02f;
                } else {
                    xscale -= 0.02f;
                    yscale -= 0.02f;
                }
                PrepareMatrix();
                Refresh();
            }
        }

        private void DvView_MouseEnter(object sender, EventArgs e) {
            // Taking focus lets wheel events reach this control while the pointer is over it.
            Focus();
            allowweel = true;
        }

        private void DvView_MouseLeave(object sender, EventArgs e) {
            allowweel = false;
        }

        /// <summary>
        /// A middle double-click refits the drawing to the control.
        /// </summary>
        private void DvView_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Middle) {
                countscale = true;
                Refresh();
            }
        }

        private void btnShowClick_Click(object sender, EventArgs e) {
            // The property is set only on a real change, so ShowClickAreasChanged is not raised
            // needlessly.
            if (ShowClickableAreas != btnShowClick.Checked) {
                ShowClickableAreas = btnShowClick.Checked;
            }
            Refresh();
        }
    }
}
