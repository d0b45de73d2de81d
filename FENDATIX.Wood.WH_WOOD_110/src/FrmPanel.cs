/*
 * Builds the wall panel dialog in code and ties its Lisp-facing properties straight to the
 * controls, so most members have no storage of their own beyond the boxes and drawings. The frame
 * configuration is one object, shared by the frame, tip and support drawings, and its ends live in
 * the timbering control. The plate layers are held by both plate drawings. The row of layer boxes
 * edits whichever layer the plate field points to. FillDialog decodes the im corner and side
 * strings into numbers for the drawings and shows layer F1. GetControls first stores the shown
 * layer, then encodes the numbers back into im strings and reads the four side timbers into the
 * configuration.
 */
using System.Drawing;
using System.Windows.Forms;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;
using FENDATIX.Wood.WH_WOOD_110.Comunication;
using FENDATIX.Wood.WH_WOOD_110.Components;

namespace FENDATIX.Wood.WH_WOOD_110
{
    /// <summary>
    /// The wall panel dialog (Show110): the frame with its corners, top tip and supports, the
    /// timber of the frame sides and parts, the timbering, and the plate layers with their
    /// offsets, overhangs, gaps and rotation. SetDialog fills the members, FillDialog shows them.
    /// </summary>
    public class FrmPanel : LispDialog, IPanel
    {
        private readonly UcFrameConstruction ucFrameConstruction = new UcFrameConstruction { Name = "ucFrameConstruction" };
        private readonly UcFrameTip ucFrameTip = new UcFrameTip { Name = "ucFrameTip", Size = new Size(126, 125) };
        private readonly UcFrameSupp ucFrameSupp = new UcFrameSupp { Name = "ucFrameSupp", Size = new Size(322, 125) };
        private readonly UcTim ucTim = new UcTim { Name = "ucTim", Size = new Size(429, 213) };
        private readonly UcPlates1 ucPlates1 = new UcPlates1 { Name = "ucPlates1", Size = new Size(480, 130) };
        private readonly UcPlates2 ucPlates2 = new UcPlates2 { Name = "ucPlates2", Size = new Size(540, 300) };
        private readonly UcRotate ucRotate = new UcRotate { Name = "ucRotate", Size = new Size(70, 62) };
        /// <summary>
        /// The item index is the layer index given to both plate drawings, so reordering the items
        /// changes which layer each entry edits.
        /// </summary>
        private readonly ComboBox cboLayer = new ComboBox { Name = "cboLayer", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50, Items = { "F2", "F1", "B1", "B2" } };
        private readonly CheckBox chkDraw = new CheckBox { Name = "chkDraw", Text = "Draw", AutoSize = true };
        private readonly UcPlateEdit cboPlate = new UcPlateEdit { Name = "cboPlate", Width = 220 };
        private readonly CodeBox cboPlateCode = new CodeBox { Width = 100 };
        private readonly DoubleBox txtSizeX = new DoubleBox { Width = 60 };
        private readonly DoubleBox txtSizeY = new DoubleBox { Width = 60 };
        private readonly CheckBox chkAutoRot = new CheckBox { Text = "Auto rotate", AutoSize = true };
        private readonly CheckBox chkIgnoreHoles = new CheckBox { Text = "Ignore holes", AutoSize = true };
        private readonly CheckBox chkDoubleSupp = new CheckBox { Name = "chkDoubleSupp", Text = "Double support", AutoSize = true };
        /// <summary>
        /// One set of material, code and section boxes per timber. Only left, right, top and bottom
        /// are copied to and from the frame configuration; frame, timber, supp and main are reached
        /// only through the public properties.
        /// </summary>
        private readonly TimberBoxes frame = new TimberBoxes(), left = new TimberBoxes(), right = new TimberBoxes(), top = new TimberBoxes(), bottom = new TimberBoxes();
        private readonly TimberBoxes timber = new TimberBoxes(), supp = new TimberBoxes(), main = new TimberBoxes();
        private readonly TextBox txtName = new TextBox { Name = "txtName", Width = 100 };
        private readonly DoubleBox txtX = new DoubleBox { Width = 60 }, txtY = new DoubleBox { Width = 60 };
        private readonly Int32Box txtCopies = new Int32Box { Width = 60 }, txtCopiesMirr = new Int32Box { Width = 60 }, txtCutStrop = new Int32Box { Width = 60 };
        private readonly DoubleBox txtWoodDensity = new DoubleBox { Width = 60 }, txtPlatesDensity = new DoubleBox { Width = 60 };
        private readonly DoubleBox txtIsolationThickness = new DoubleBox { Width = 60 }, txtIsolationDensity = new DoubleBox { Width = 60 };
        /// <summary>
        /// Backing store of cfg_frm. Assign it through that property so the three frame drawings
        /// receive the same object.
        /// </summary>
        private ICfgFrm cfgFrm;
        /// <summary>
        /// The layer whose values the boxes hold. It is null while ShowLayer loads a layer, which
        /// makes GetPlate store nothing.
        /// </summary>
        private Plate plate;

        public FrmPanel()
        {
            Text = "Wall panel";
            // The first configuration takes its ends from the timbering. The cfg_frm setter hands
            // it to all three frame drawings, and a caller may replace it later through the same
            // property.
            cfg_frm = new CfgFrm(ucTim);
            // Runs the plate_layers setter with the first drawing's own layers, so the second
            // drawing and the timbering start on the same layers as the first.
            plate_layers = ucPlates1;

            var timbers = new TableLayoutPanel { ColumnCount = 4, AutoSize = true };
            AddRow(timbers, "", "Material", "Code", "Section");
            // Entering a box of a row marks its side in the frame drawing. The general rows frame,
            // timber, support and main all set the same CboFDSelected mark.
            AddRow(timbers, frame, "Frame", () => ucFrameConstruction.CboFDSelected = true);
            AddRow(timbers, left, "Left", () => ucFrameConstruction.CboFLSelected = true);
            AddRow(timbers, right, "Right", () => ucFrameConstruction.CboFRSelected = true);
            AddRow(timbers, top, "Top", () => ucFrameConstruction.CboFTSelected = true);
            AddRow(timbers, bottom, "Bottom", () => ucFrameConstruction.CboFBSelected = true);
            AddRow(timbers, timber, "Timber", () => ucFrameConstruction.CboFDSelected = true);
            AddRow(timbers, supp, "Support", () => ucFrameConstruction.CboFDSelected = true);
            AddRow(timbers, main, "Main", () => ucFrameConstruction.CboFDSelected = true);
            var panel = new TableLayoutPanel { ColumnCount = 4, AutoSize = true };
            AddRow(panel, "Name", txtName, "Cut strop", txtCutStrop);
            AddRow(panel, "X", txtX, "Y", txtY);
            AddRow(panel, "Copies", txtCopies, "Mirrored", txtCopiesMirr);
            AddRow(panel, "Wood density", txtWoodDensity, "Plates density", txtPlatesDensity);
            AddRow(panel, "Isolation", txtIsolationThickness, "Isolation density", txtIsolationDensity);
            var leftColumn = Column(ucFrameConstruction, Row(ucFrameTip, ucFrameSupp), ucPlates2);
            var rightColumn = Column(ucTim, chkDoubleSupp, ucPlates1, Row(new Label { Text = "Layer", AutoSize = true }, cboLayer, chkDraw, cboPlate, ucRotate),
                Row(cboPlateCode, txtSizeX, txtSizeY, chkAutoRot, chkIgnoreHoles), timbers, panel);
            Body.Controls.Add(Row(leftColumn, rightColumn));

            // A change of tip, supports or any side double in the frame drawing repaints the tip
            // and support drawings, which paint from the same configuration.
            ucFrameConstruction.RedrawFrameTip += RedrawFrame;
            ucFrameConstruction.RedrawFrameSupp += RedrawFrame;
            ucFrameConstruction.LeftDoubleChange += RedrawFrame;
            ucFrameConstruction.RightDoubleChange += RedrawFrame;
            ucFrameConstruction.TopDoubleChange += RedrawFrame;
            ucFrameConstruction.BottomDoubleChange += RedrawFrame;
            ucPlates2.GapChanged += RedrawPlates;
            // After a mouse action on the timbering, its xctc is pushed through the xctc property,
            // whose setter also gives it to the first plate drawing before that drawing repaints.
            ucTim.MouseUp += (s, e) => { xctc = ucTim.xctc; ucPlates1.Refresh(); };
            // Stores 1 or 0 in the timbering. FillDialog sets the box from double_supp, which
            // reads that same value.
            chkDoubleSupp.CheckedChanged += (s, e) => { ucTim.double_supp = chkDoubleSupp.Checked ? 1 : 0; ucTim.Refresh(); };
            // GetPlate stores the new state into the shown layer before the drawings repaint from
            // it. While ShowLayer is loading, plate is null and nothing is stored.
            chkDraw.CheckedChanged += (s, e) => { GetPlate(); RedrawPlates(); };
            ucRotate.Click += (s, e) => { ucRotate.Rotate = !ucRotate.Rotate; ucRotate.Refresh(); GetPlate(); RedrawPlates(); };
            // GetPlate runs first, while plate still points to the layer being left, so that layer
            // keeps its edits. ShowLayer then loads the new index. Swapping the two calls would
            // lose the old layer's edits.
            cboLayer.SelectedIndexChanged += (s, e) => { GetPlate(); ShowLayer(cboLayer.SelectedIndex); };
            foreach (TimberBoxes boxes in new[] { frame, left, right, top, bottom, timber, supp, main })
                boxes.SetControl();
            cboPlate.SetControl();
            cboPlateCode.SetControl();
        }

        /// <summary>
        /// A material, code and section box for one timber of the frame.
        /// </summary>
        private class TimberBoxes
        {
            public readonly MaterialBox Material = new MaterialBox { Width = 160 };
            public readonly CodeBox Code = new CodeBox { Width = 100 };
            public readonly SectionBox Section = new SectionBox { Width = 100 };

            public void SetControl()
            {
                Material.SetControl();
                Code.SetControl();
                Section.SetControl();
            }

            /// <summary>
            /// Material and code are set as text, and the section as its two integers B and H.
            /// </summary>
            public void Fill(string material, string code, int b, int h)
            {
                Material.Text = material;
                Code.Text = code;
                Section.B = b;
                Section.H = h;
            }
        }

        /// <summary>
        /// The panel's frame configuration, whose ends are the ends chosen in the timbering.
        /// </summary>
        private class CfgFrm : EmpthyCfgFrm, ICfgFrm
        {
            private readonly UcTim tim;

            public CfgFrm(UcTim tim)
            {
                this.tim = tim;
            }

            /// <summary>
            /// Hides the base ends, so reads and writes through this class go straight to the
            /// timbering control. The panel's own ends property uses the same storage.
            /// </summary>
            public new string ends { get { return tim.ends; } set { tim.ends = value; } }
        }

        /// <summary>
        /// Entering a box of the row marks its side in the frame drawing.
        /// </summary>
        private void AddRow(TableLayoutPanel table, TimberBoxes boxes, string label, System.Action mark)
        {
            // The label goes first and the three boxes follow it, filling the four table columns.
            AddRow(table, label, boxes.Material, boxes.Code, boxes.Section);
            foreach (Control box in new Control[] { boxes.Material, boxes.Code, boxes.Section })
                box.Enter += (s, e) => { mark(); ucFrameConstruction.Refresh(); };
        }

        private static FlowLayoutPanel Column(params Control[] controls)
        {
            // WrapContents off keeps all controls in one column, and AutoSize lets the panel grow
            // to fit them.
            var column = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            column.Controls.AddRange(controls);
            return column;
        }

        private static FlowLayoutPanel Row(params Control[] controls)
        {
            // Same as Column, but the controls run left to right in one row.
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false };
            row.Controls.AddRange(controls);
            return row;
        }

        public override void SetMode(string mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Shows the members that SetDialog or the caller set: the frame drawn from the im strings,
        /// the timber of the frame sides, and the plate layer F1.
        /// </summary>
        public void FillDialog()
        {
            // The im strings are decoded first, so the drawings, refreshed at the end, paint from
            // the decoded numbers.
            ReadIm(cfg_frm);
            left.Fill(cfg_frm.le_art_nr, cfg_frm.le_code, cfg_frm.le_B, cfg_frm.le_H);
            right.Fill(cfg_frm.ri_art_nr, cfg_frm.ri_code, cfg_frm.ri_B, cfg_frm.ri_H);
            top.Fill(cfg_frm.top_art_nr, cfg_frm.top_code, cfg_frm.top_B, cfg_frm.top_H);
            bottom.Fill(cfg_frm.bott_art_nr, cfg_frm.bott_code, cfg_frm.bott_B, cfg_frm.bott_H);
            // Only 1 counts as double; any other value leaves the box unchecked.
            chkDoubleSupp.Checked = double_supp == 1;
            // Setting the index raises the change event only when it differs from the current one.
            // The direct ShowLayer call covers the case where F1 was already selected, and both
            // paths leave plate on F1.
            cboLayer.SelectedIndex = 1;
            ShowLayer(1);
            Refresh();
        }

        protected override void GetControls()
        {
            // The boxes mirror only one layer, so they are stored first, or their last edits would
            // never reach the plate layers.
            GetPlate();
            // Rewrites all eight im strings and top_tip from the numbers, so anything changed only
            // in a string is overwritten here.
            WriteIm(cfg_frm);
            cfg_frm.le_art_nr = left.Material.Text;
            cfg_frm.le_code = left.Code.Text;
            cfg_frm.le_B = left.Section.B;
            cfg_frm.le_H = left.Section.H;
            cfg_frm.ri_art_nr = right.Material.Text;
            cfg_frm.ri_code = right.Code.Text;
            cfg_frm.ri_B = right.Section.B;
            cfg_frm.ri_H = right.Section.H;
            cfg_frm.top_art_nr = top.Material.Text;
            cfg_frm.top_code = top.Code.Text;
            cfg_frm.top_B = top.Section.B;
            cfg_frm.top_H = top.Section.H;
            cfg_frm.bott_art_nr = bottom.Material.Text;
            cfg_frm.bott_code = bottom.Code.Text;
            cfg_frm.bott_B = bottom.Section.B;
            cfg_frm.bott_H = bottom.Section.H;
        }

        /// <summary>
        /// The Lisp strings name each corner and side with its doubled timbers and its connection
        /// code, as the drawings key them: "lhr12_3" is the left top corner with a single top and a
        /// double left, code 3; a side such as "lsx22_5" repeats its own double, and "hsx_2" is a
        /// double top. The drawings read the numbers.
        /// </summary>
        private static void ReadIm(ICfgFrm f)
        {
            // A side keeps its own double flag at index 3, right after the three letters:
            // "lsx22_5" gives '2', and 2 minus 1 is flag 1. The fallback is the current flag plus
            // 1, so a missing digit leaves the flag unchanged after the minus 1.
            f.DoubIm21Left = Digit(f.im21, 3, f.DoubIm21Left + 1) - 1;
            f.DoubIm23Right = Digit(f.im23, 3, f.DoubIm23Right + 1) - 1;
            f.DoubIm32Bottom = Digit(f.im32, 3, f.DoubIm32Bottom + 1) - 1;
            // im12 has its flag after the underscore: in "hsx_2" the '_' is at 3, Code gives 4,
            // the digit is 2 and the flag is 1.
            f.DoubIm12Top = Digit(f.im12, Code(f.im12), f.DoubIm12Top + 1) - 1;
            // The connection code is the one digit right after the underscore: "lhr12_3" has '_'
            // at 5, so index 6 gives 3. The two double digits inside a corner string are not read,
            // because WriteIm rebuilds them from the side and top flags.
            f.LHRIm11 = Digit(f.im11, Code(f.im11), f.LHRIm11);
            f.RHRIm13 = Digit(f.im13, Code(f.im13), f.RHRIm13);
            f.LDRIm31 = Digit(f.im31, Code(f.im31), f.LDRIm31);
            f.RDRIm33 = Digit(f.im33, Code(f.im33), f.RDRIm33);
            f.LSXIm21 = Digit(f.im21, Code(f.im21), f.LSXIm21);
            f.RSXIm23 = Digit(f.im23, Code(f.im23), f.RSXIm23);
            f.DsxIm32 = Digit(f.im32, Code(f.im32), f.DsxIm32);
            f.TopTip = f.top_tip;
        }

        private static void WriteIm(ICfgFrm f)
        {
            // Flags are stored from 0 and written from 1. With top 0, left 1 and code 3, im11
            // becomes "lhr" + 1 + 2 + "_3" = "lhr12_3". Each corner takes the flags of its two
            // meeting sides, top or bottom first. ReadIm reads one character for each value, so a
            // round trip holds only for flags 0 to 8 and codes 0 to 9.
            f.im11 = "lhr" + (f.DoubIm12Top + 1) + (f.DoubIm21Left + 1) + "_" + f.LHRIm11;
            f.im13 = "rhr" + (f.DoubIm12Top + 1) + (f.DoubIm23Right + 1) + "_" + f.RHRIm13;
            f.im31 = "ldr" + (f.DoubIm32Bottom + 1) + (f.DoubIm21Left + 1) + "_" + f.LDRIm31;
            f.im33 = "rdr" + (f.DoubIm32Bottom + 1) + (f.DoubIm23Right + 1) + "_" + f.RDRIm33;
            // A side writes its own flag twice, which puts it at index 3, where ReadIm looks for
            // it.
            f.im21 = "lsx" + (f.DoubIm21Left + 1) + (f.DoubIm21Left + 1) + "_" + f.LSXIm21;
            f.im23 = "rsx" + (f.DoubIm23Right + 1) + (f.DoubIm23Right + 1) + "_" + f.RSXIm23;
            f.im32 = "dsx" + (f.DoubIm32Bottom + 1) + (f.DoubIm32Bottom + 1) + "_" + f.DsxIm32;
            // im12 carries only the top flag, after the underscore, where ReadIm reads it through
            // Code.
            f.im12 = "hsx_" + (f.DoubIm12Top + 1);
            f.top_tip = f.TopTip;
        }

        private static int Code(string im)
        {
            // Gives the index just past the first underscore. It returns -1 for null and 0 when
            // there is no underscore, and Digit rejects both because it needs an index above 0.
            return im == null ? -1 : im.IndexOf('_') + 1;
        }

        /// <summary>
        /// The digit at index of an im string, or value where the string has none there.
        /// </summary>
        private static int Digit(string im, int index, int value)
        {
            // An index past the end or a non-digit character also keeps value. For example,
            // Digit("lsx2", 3, 5) gives 2, and Digit("lsx", 3, 5) gives 5.
            return im != null && index > 0 && index < im.Length && char.IsDigit(im[index]) ? im[index] - '0' : value;
        }

        /// <summary>
        /// Both plate drawings show the chosen layer (0 = F2, 1 = F1, 2 = B1, 3 = B2); the boxes
        /// below them take its material, sizes and rotation.
        /// </summary>
        private void ShowLayer(int index)
        {
            // plate is cleared first because setting the checkboxes below raises their change
            // events. Without this, GetPlate would write half-loaded boxes into a layer.
            plate = null;
            ucPlates1.Index = index;
            ucPlates2.Index = index;
            RedrawPlates();
            // The shown layer is read from the first drawing after its Index has changed.
            Plate shown = ucPlates1.Plate;
            if (shown == null)
                return;
            chkDraw.Checked = shown.draw == 1;
            cboPlate.MaterialText = shown.mater;
            cboPlateCode.Text = shown.code;
            txtSizeX.Value = shown.mat_size_x;
            txtSizeY.Value = shown.mat_size_y;
            chkAutoRot.Checked = shown.auto_rot == 1;
            chkIgnoreHoles.Checked = shown.ignore_holes == 1;
            // Any non-zero rot counts as rotated; GetPlate writes it back as 1.
            ucRotate.Rotate = shown.rot != 0;
            ucRotate.Refresh();
            // Set last, once every box holds this layer's values.
            plate = shown;
        }

        /// <summary>
        /// Takes the boxes of the shown layer back into its plate.
        /// </summary>
        private void GetPlate()
        {
            // Nothing to store while no layer is shown or ShowLayer is loading.
            if (plate == null)
                return;
            // Flags go back as 1 or 0, so a draw of 2 read by ShowLayer comes back as 0.
            plate.draw = chkDraw.Checked ? 1 : 0;
            plate.mater = cboPlate.MaterialText;
            plate.code = cboPlateCode.Text;
            plate.mat_size_x = txtSizeX.Value;
            plate.mat_size_y = txtSizeY.Value;
            plate.auto_rot = chkAutoRot.Checked ? 1 : 0;
            plate.ignore_holes = chkIgnoreHoles.Checked ? 1 : 0;
            plate.rot = ucRotate.Rotate ? 1 : 0;
        }

        private void RedrawFrame()
        {
            // Repaints the two drawings that read the frame configuration. The frame drawing
            // repaints itself when a row box is entered.
            ucFrameTip.Refresh();
            ucFrameSupp.Refresh();
        }

        private void RedrawPlates()
        {
            ucPlates1.Refresh();
            ucPlates2.Refresh();
            // The timbering repaints with the plates because the plate_layers setter gave it layer
            // F1.
            ucTim.Refresh();
        }

        public string GroupAppPath { get; set; }
        public string DtaPath { get; set; }
        public string Mode { get; set; }
        /// <summary>
        /// Each of these reads and writes a control directly, so a value set before FillDialog is
        /// in its box at once, and reading one gives the box's current content.
        /// </summary>
        public string name { get { return txtName.Text; } set { txtName.Text = value; } }
        public double X { get { return txtX.Value; } set { txtX.Value = value; } }
        public double Y { get { return txtY.Value; } set { txtY.Value = value; } }
        public int copies { get { return txtCopies.Value; } set { txtCopies.Value = value; } }
        public int copies_mirr { get { return txtCopiesMirr.Value; } set { txtCopiesMirr.Value = value; } }
        /// <summary>
        /// Writing keeps the timbering and the first plate drawing on the same value. Reading gives
        /// the timbering's value.
        /// </summary>
        public int xctc { get { return ucTim.xctc; } set { ucTim.xctc = value; ucPlates1.xctc = value; } }
        public string ends { get { return ucTim.ends; } set { ucTim.ends = value; } }
        public int double_supp { get { return ucTim.double_supp; } set { ucTim.double_supp = value; } }
        /// <summary>
        /// material, code, B and H belong to the timber row. The _supp, _main and f-named sets
        /// belong to the support, main and frame rows.
        /// </summary>
        public string material { get { return timber.Material.Text; } set { timber.Material.Text = value; } }
        public string code { get { return timber.Code.Text; } set { timber.Code.Text = value; } }
        public int B { get { return timber.Section.B; } set { timber.Section.B = value; } }
        public int H { get { return timber.Section.H; } set { timber.Section.H = value; } }
        public string material_supp { get { return supp.Material.Text; } set { supp.Material.Text = value; } }
        public string code_supp { get { return supp.Code.Text; } set { supp.Code.Text = value; } }
        public int B_supp { get { return supp.Section.B; } set { supp.Section.B = value; } }
        public int H_supp { get { return supp.Section.H; } set { supp.Section.H = value; } }
        public string material_main { get { return main.Material.Text; } set { main.Material.Text = value; } }
        public string code_main { get { return main.Code.Text; } set { main.Code.Text = value; } }
        public int B_main { get { return main.Section.B; } set { main.Section.B = value; } }
        public int H_main { get { return main.Section.H; } set { main.Section.H = value; } }
        public string fmaterial { get { return frame.Material.Text; } set { frame.Material.Text = value; } }
        public string fcode { get { return frame.Code.Text; } set { frame.Code.Text = value; } }
        public int Bf { get { return frame.Section.B; } set { frame.Section.B = value; } }
        public int Hf { get { return frame.Section.H; } set { frame.Section.H = value; } }
        public int CUT_STROP { get { return txtCutStrop.Value; } set { txtCutStrop.Value = value; } }
        public double WOOD_DENSITY { get { return txtWoodDensity.Value; } set { txtWoodDensity.Value = value; } }
        public double PLATES_DENSITY { get { return txtPlatesDensity.Value; } set { txtPlatesDensity.Value = value; } }
        public double ISOLATION_THICKNESS { get { return txtIsolationThickness.Value; } set { txtIsolationThickness.Value = value; } }
        public double ISOLATION_DENSITY { get { return txtIsolationDensity.Value; } set { txtIsolationDensity.Value = value; } }

        /// <summary>
        /// The frame drawing is the detail configuration; a configuration handed in gives it its
        /// descriptions.
        /// </summary>
        public ICfgDet cfg_det
        {
            // Reading returns the frame drawing itself, so its values are read live. Writing takes
            // nothing from the handed configuration but the four descriptions.
            get { return ucFrameConstruction; }
            set
            {
                ucFrameConstruction.desc_L = value.desc_L;
                ucFrameConstruction.desc_R = value.desc_R;
                ucFrameConstruction.desc_B = value.desc_B;
                ucFrameConstruction.desc_T = value.desc_T;
            }
        }

        /// <summary>
        /// One frame configuration, drawn by the frame, its top tip and its supports.
        /// </summary>
        public ICfgFrm cfg_frm
        {
            get { return cfgFrm; }
            set
            {
                // Stored before it is handed on. All three drawings hold this one object, so a
                // change made through one shows in the others after a repaint.
                cfgFrm = value;
                ucFrameConstruction.CfgFrm = value;
                ucFrameTip.CfgFrm = value;
                ucFrameSupp.CfgFrm = value;
            }
        }

        /// <summary>
        /// One set of plate layers, shown by both plate drawings; the timbering measures F1.
        /// </summary>
        public IPlateLayers plate_layers
        {
            get { return ucPlates1; }
            set
            {
                // The chained assignment gives both drawings the same layer for each of the four
                // slots, while the timbering gets only F1. Reading returns the first drawing, so
                // the layers read back are its own.
                ucPlates1.F1 = ucPlates2.F1 = value.F1;
                ucPlates1.F2 = ucPlates2.F2 = value.F2;
                ucPlates1.B1 = ucPlates2.B1 = value.B1;
                ucPlates1.B2 = ucPlates2.B2 = value.B2;
                ucTim.F1 = value.F1;
            }
        }
    }
}
