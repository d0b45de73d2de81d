/*
 * Builds the window dialog in code. Most of its Lisp-facing properties read and write the
 * construction, overhang, edge-piece and timber boxes directly, so a value SetDialog sets is in
 * its control at once. The five lintel preview counts are the exception: they are held in fields
 * and reach the preview only when FillDialog copies them, so FillDialog must run after they are
 * set. FillDialog also prepares the edge-piece control, lets each of its four sides settle its
 * article number, and only then fills the control.
 */
using System.Windows.Forms;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;
using FENDATIX.Wood.WH_WOOD_120.Comunication;
using FENDATIX.Wood.WH_WOOD_120.Components;

namespace FENDATIX.Wood.WH_WOOD_120
{
    /// <summary>
    /// The window dialog (Show120): the construction with its sides and lintel counts, the preview
    /// of the lintels, the front and back overhangs, the edge pieces (kantstukken) and boxes for
    /// the window's and the lintel's timber. SetDialog fills the members, FillDialog shows them.
    /// </summary>
    public class FrmWindow : LispDialog, IWindow
    {
        private readonly UcConstruction ucConstruction = new UcConstruction();
        private readonly UcNahled ucNahled = new UcNahled();
        private readonly UcOver ucFrontOver = new UcOver();
        private readonly UcOver ucBackOver = new UcOver();
        private readonly UcKantstukken ucKantstukken = new UcKantstukken { Name = "ucKantstukken" };
        private readonly MaterialBox cboMaterial = new MaterialBox { Name = "cboMaterial", Width = 160 };
        private readonly CodeBox cboCode = new CodeBox { Width = 160 };
        private readonly SectionBox cboSection = new SectionBox { Width = 160 };
        private readonly MaterialBox cboLMaterial = new MaterialBox { Width = 160 };
        private readonly CodeBox cboLCode = new CodeBox { Width = 160 };
        private readonly SectionBox cboLSection = new SectionBox { Width = 160 };
        private readonly Int32Box txtLintNum = new Int32Box { Name = "txtLintNum", Width = 60 };
        /// <summary>
        /// The lintel preview counts. They are held here, apart from the preview, between SetDialog
        /// and FillDialog.
        /// </summary>
        private int verCntL, verCntR, botYes, kYes, topYes;

        public FrmWindow()
        {
            Text = "Window";
            // Four columns: a label and box for the window's timber, then a label and box for the
            // lintel's timber.
            var boxes = new TableLayoutPanel { ColumnCount = 4, AutoSize = true };
            AddRow(boxes, "Material", cboMaterial, "Lintel material", cboLMaterial);
            AddRow(boxes, "Code", cboCode, "Lintel code", cboLCode);
            AddRow(boxes, "Section", cboSection, "Lintel section", cboLSection);
            AddRow(boxes, "Front", ucFrontOver, "Back", ucBackOver);
            // An empty label takes the fourth cell, so this row matches the others.
            AddRow(boxes, "Lintels", txtLintNum, "", new Label());
            var left = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, WrapContents = false };
            left.Controls.Add(ucConstruction);
            left.Controls.Add(ucNahled);
            left.Controls.Add(boxes);
            // Two columns: the construction, preview and boxes on the left, and the edge pieces on
            // the right.
            var table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true };
            table.Controls.Add(left);
            table.Controls.Add(ucKantstukken);
            Body.Controls.Add(table);
            cboMaterial.SetControl();
            cboCode.SetControl();
            cboSection.SetControl();
            cboLMaterial.SetControl();
            cboLCode.SetControl();
            cboLSection.SetControl();
        }

        /// <summary>
        /// Shows the members that SetDialog or the caller set: the edge pieces in their order
        /// (lists, article numbers, drawing), and the lintel preview.
        /// </summary>
        public void FillDialog()
        {
            // SetControl runs before the sides are touched. Each side then settles its article
            // number, and FillControl runs last so it shows the settled numbers.
            ucKantstukken.SetControl();
            // kantstukken returns the control itself, so these are the control's own four sides.
            foreach (ISide side in new[] { kantstukken.l_side, kantstukken.r_side, kantstukken.t_side, kantstukken.b_side })
                side.SetArt_Nr();
            ucKantstukken.FillControl();
            // The copy runs one way only, from the dialog fields to the preview. A later change to
            // an L_ property stays in its field until FillDialog runs again.
            ucNahled.L_VerCntL = verCntL;
            ucNahled.L_VerCntR = verCntR;
            ucNahled.L_BotYes = botYes;
            ucNahled.L_KYes = kYes;
            ucNahled.L_TopYes = topYes;
            Refresh();
        }

        /// <summary>
        /// Size, lintel counts, sides and the pruch and bot_ver values all live in the construction
        /// control, so reading them gives its current values.
        /// </summary>
        public double sirka { get { return ucConstruction.sirka; } set { ucConstruction.sirka = value; } }
        public double vyska { get { return ucConstruction.vyska; } set { ucConstruction.vyska = value; } }
        public string material { get { return cboMaterial.Text; } set { cboMaterial.Text = value; } }
        public string code { get { return cboCode.Text; } set { cboCode.Text = value; } }
        public int H { get { return cboSection.H; } set { cboSection.H = value; } }
        public int B { get { return cboSection.B; } set { cboSection.B = value; } }
        /// <summary>
        /// These five return the stored fields, not the preview, so they read back exactly what was
        /// last set.
        /// </summary>
        public int L_BotYes { get { return botYes; } set { botYes = value; } }
        public int L_KYes { get { return kYes; } set { kYes = value; } }
        public int L_TopYes { get { return topYes; } set { topYes = value; } }
        public int L_VerCntL { get { return verCntL; } set { verCntL = value; } }
        public int L_VerCntR { get { return verCntR; } set { verCntR = value; } }
        public string lmaterial { get { return cboLMaterial.Text; } set { cboLMaterial.Text = value; } }
        public string lcode { get { return cboLCode.Text; } set { cboLCode.Text = value; } }
        public int Bl { get { return cboLSection.B; } set { cboLSection.B = value; } }
        public int Hl { get { return cboLSection.H; } set { cboLSection.H = value; } }
        public int lint_num { get { return txtLintNum.Value; } set { txtLintNum.Value = value; } }
        public int L_BottomCnt { get { return ucConstruction.L_BottomCnt; } set { ucConstruction.L_BottomCnt = value; } }
        public int L_TopCnt { get { return ucConstruction.L_TopCnt; } set { ucConstruction.L_TopCnt = value; } }
        public int side_l { get { return ucConstruction.side_l; } set { ucConstruction.side_l = value; } }
        public int side_r { get { return ucConstruction.side_r; } set { ucConstruction.side_r = value; } }
        public int pruch_lh { get { return ucConstruction.pruch_lh; } set { ucConstruction.pruch_lh = value; } }
        public int pruch_rh { get { return ucConstruction.pruch_rh; } set { ucConstruction.pruch_rh = value; } }
        public int bot_ver_l_num { get { return ucConstruction.bot_ver_l_num; } set { ucConstruction.bot_ver_l_num = value; } }
        public int bot_ver_r_num { get { return ucConstruction.bot_ver_r_num; } set { ucConstruction.bot_ver_r_num = value; } }
        public int pruch_ld { get { return ucConstruction.pruch_ld; } set { ucConstruction.pruch_ld = value; } }
        public int pruch_rd { get { return ucConstruction.pruch_rd; } set { ucConstruction.pruch_rd = value; } }

        /// <summary>
        /// The construction control is the detail configuration; a configuration handed in gives
        /// it its descriptions.
        /// </summary>
        public ICfgDet cfg_det
        {
            get { return ucConstruction; }
            set
            {
                ucConstruction.desc_L = value.desc_L;
                ucConstruction.desc_R = value.desc_R;
                ucConstruction.desc_B = value.desc_B;
                ucConstruction.desc_T = value.desc_T;
            }
        }

        /// <summary>
        /// The front and back overhangs each have their own control, with left, right, top and
        /// bottom values.
        /// </summary>
        public double front_lw_over { get { return ucFrontOver.lw_over; } set { ucFrontOver.lw_over = value; } }
        public double front_rw_over { get { return ucFrontOver.rw_over; } set { ucFrontOver.rw_over = value; } }
        public double front_tw_over { get { return ucFrontOver.tw_over; } set { ucFrontOver.tw_over = value; } }
        public double front_bw_over { get { return ucFrontOver.bw_over; } set { ucFrontOver.bw_over = value; } }
        public double back_lw_over { get { return ucBackOver.lw_over; } set { ucBackOver.lw_over = value; } }
        public double back_rw_over { get { return ucBackOver.rw_over; } set { ucBackOver.rw_over = value; } }
        public double back_tw_over { get { return ucBackOver.tw_over; } set { ucBackOver.tw_over = value; } }
        public double back_bw_over { get { return ucBackOver.bw_over; } set { ucBackOver.bw_over = value; } }

        /// <summary>
        /// The edge pieces control is the kantstukken; a set handed in gives it its corners.
        /// </summary>
        public IKantstukken kantstukken
        {
            // Writing copies the four corners only. The sides stay the control's own, and
            // FillDialog then settles and shows them.
            get { return ucKantstukken; }
            set
            {
                ucKantstukken.lt_corn = value.lt_corn;
                ucKantstukken.lb_corn = value.lb_corn;
                ucKantstukken.rt_corn = value.rt_corn;
                ucKantstukken.rb_corn = value.rb_corn;
            }
        }
    }
}
