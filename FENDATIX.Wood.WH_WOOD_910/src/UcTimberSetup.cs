/*
 * Edits a timber piece's section (height x width), material and code through three combo boxes,
 * and shows the piece in an embedded UcTimber view whose orientation and proc value are cycled by
 * mouse clicks. Each row's button copies the matching *_main value into its field, and the global
 * button copies all of them at once. SetControl has to be called to fill the combo lists, and
 * while it runs the ff flag keeps cboSect_Validating from acting. The B and H setters rewrite the
 * section text every time either one changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.Wood.Global.CommonData;
using FENDATIX.Wood.Global;

namespace FENDATIX.Wood.WH_WOOD_910
{
    public partial class UcTimberSetup : UserControl, ISetTimber
    {
        /// <summary>
        /// ff is true only during SetControl, so cboSect_Validating returns at once while the lists
        /// are being filled.
        /// </summary>
        private bool ff;
        /// <summary>
        /// Section width (b) and height (h), parsed from or written back to cboSect's text.
        /// </summary>
        private int b, h;

        public UcTimberSetup()
        {
            InitializeComponent();
            // The *_main strings start empty, not null, so the copy buttons put an empty string
            // into the combo boxes until a caller sets them.
            material_main = "";
            code_main = "";
        }

        public void SetControl()
        {
            ff = true;
            CommonData.FillJedDta("SECTION.DTA", cboSect);
            CommonData.FillJedDta("MATERIAL.DTA", cboArtNr);
            CommonData.FillJedDta("CODE.DTA", cboCode);
            ff = false;
        }




        private void ucTimber1_Click(object sender, EventArgs e)
        {
             
        }

        private void cboSect_Validating(object sender, CancelEventArgs e)
        {
            if(ff)return;
            // Splits at the first 'x'. For example, "120x80" gives h = 120 and b = 80. A part that
            // fails to parse keeps its previous value, and text with no 'x' leaves both values
            // unchanged.
            if (cboSect.Text.Contains('x'))
            {
                int ip;
                int ix = cboSect.Text.IndexOf('x');
                if (Int32.TryParse(cboSect.Text.Substring(0, ix), out ip))
                {
                    h = ip;
                }
                if (Int32.TryParse(cboSect.Text.Substring(ix+1), out ip))
                {
                    b = ip;
                }
            }
            // Rewrites the text in "HxB" form, so input that cannot be parsed is replaced by the
            // last valid section.
            SetSection(H, B);
        }

        private void SetSection(float h, float b)
        {
            cboSect.Text = h + "x" + b;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string material
        {
            get { return cboArtNr.Text; }
            set { cboArtNr.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string code
        {
            get { return cboCode.Text; }
            set { cboCode.Text = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int B
        {
            get { return b; }
            // Setting B or H rebuilds cboSect's text from both fields straight away.
            set { b = value; SetSection(h, b); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int H
        {
            get { return h; }
            set { h = value; SetSection(h, b); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string flat
        {
            get { return ucTimber1.Flat; }
            set { ucTimber1.Flat = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double proc
        {
            get { return ucTimber1.Proc; }
            set { ucTimber1.Proc = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int B_main { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int H_main { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string material_main { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string code_main { get; set; }

        private void cboArtNr_KeyUp(object sender, KeyEventArgs e)
        {
            Globals.DoplnText(cboArtNr, (int)e.KeyCode);
        }

        private void ucTimber1_MouseUp(object sender, MouseEventArgs e)
        {
            // Left click swaps the view between "SIDE" and "TOP", and any value other than "SIDE"
            // becomes "SIDE". Right click steps proc by 0.5: 0 goes to 0.5, 0.5 to 1, and 1 to
            // 1.5, which is over 1 and wraps to 0.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    if (ucTimber1.Flat == "SIDE")
                    {
                        ucTimber1.Flat = "TOP";
                        flat = "TOP";
                    }
                    else
                    {
                        ucTimber1.Flat = "SIDE";
                        flat = "SIDE";
                    }
                    break;
                case MouseButtons.Right:
                    proc += 0.5;
                    if (proc > 1)
                    {
                        proc = 0;
                    }
                    break;
            }
            // Redraws the view after either button, since Flat and Proc change what is drawn.
            ucTimber1.Refresh();
        }

        private void btnSect_Click(object sender, EventArgs e)
        {
            // B is set first, so its SetSection call uses the old h. Setting H then leaves the
            // text as "H_main x B_main".
            B = B_main;
            H = H_main;
        }

        private void btnArtNr_Click(object sender, EventArgs e)
        {
            material = material_main;
        }

        private void btnCode_Click(object sender, EventArgs e)
        {
            code = code_main;
        }

        private void btnSetGlob_Click(object sender, EventArgs e)
        {
            // Restores all four fields from the *_main values, the same as pressing the three row
            // buttons.
            B = B_main;
            H = H_main;
            material = material_main;
            code = code_main;
        }
    }
}
