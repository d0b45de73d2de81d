using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FENDATIX.Wood.Global;
using FENDATIX.Wood.Global.Components;
using FENDATIX.Wood.WH_WOOD_120.Comunication;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    public partial class UcSide : UserControl, ISide, IStructureProperty
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UcSide()
        {
            InitializeComponent();

            // The designer places the depth box directly on this control. It is taken off here and
            // only goes into column 3 of tableLayoutPanel1 when plate is chosen. Fill docking
            // makes it fill that cell.
            Controls.Remove(cboKDepth);
            cboKDepth.Dock = DockStyle.Fill;
            // This replaces the zero margin set in the designer.
            cboKPlate.Margin = new Padding(3);
        }

        /// <summary>
        /// Set the control from datasource
        /// </summary>
        public void SetControl()
        {
            cboKArt.SetControl();
            cboKCode.SetControl();
            cboKPlate.SetControl();
            cboKSect.SetControl();

            // Clearing first keeps repeated calls from adding the depth list twice.
            cboKDepth.Items.Clear();
            // This adds 16 depths: 50, 60, and so on up to 200.
            for (int dept = 50; dept <= 200; dept += 10)
                cboKDepth.Items.Add(dept);
        }

        /// <summary>
        /// Text of checkbox
        /// </summary>
        public string Side
        {
            get { return chkK.Text; }
            set { chkK.Text = value; }
        }

        /// <summary>
        /// Current action
        /// </summary>
        public string Act { get; set; }

        /// <summary>
        /// This Checkbox if it is checked
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int draw
        {
            // Only 1 checks the box. Any other value clears it.
            get { return chkK.Checked ? 1 : 0; }
            set { chkK.Checked = value == 1; }
        }

        /// <summary>
        /// Radiobutton is there plate or timber
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string type_mat
        {
            get { return optKMatTimber.Checked ? "timber" : "plate"; }
            set
            {
                // Any value other than "timber", including null, selects plate.
                if (value == "timber")
                {
                    optKMatTimber.Checked = true;
                    optKMatPlate.Checked = false;
                }
                else
                {
                    optKMatTimber.Checked = false;
                    optKMatPlate.Checked = true;
                }
                // This runs even when the type is unchanged, so the layout is fixed and the host
                // is refreshed on every set.
                SwitchControls();
            }
        }

        /// <summary>
        /// Structural code
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string code
        {
            get { return cboKCode.Text; }
            set { cboKCode.Text = value; }
        }

        /// <summary>
        /// Art_nr
        /// </summary>
        private string _art_nr = "";

        /// <summary>
        /// Set _art_nr to respective controls because Art_nr cannot find in combobox
        /// so it need to overwrite after ItemSource set in form
        /// </summary>
        public void SetArt_Nr()
        {
            // Call this after type_mat is set. Changing the type runs the radio handlers, which
            // reset the article or clear the plate text.
            if (type_mat == "timber")
                cboKArt.Text = _art_nr;
            else
                cboKPlate.MaterialText = _art_nr;
        }

        /// <summary>
        /// Art_nr
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string art_nr
        {
            get
            {
                // This reads the visible box, which a value set here goes into at once and again
                // at SetArt_Nr, once type_mat is set.
                return type_mat == "timber" ? cboKArt.Text : cboKPlate.MaterialText;
            }
            set
            {
                _art_nr = value;
                SetArt_Nr();
            }
        }

        /// <summary>
        /// Thick
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double B
        {
            get { return cboKSect.B; }
            // The cast drops any fraction, so 45.9 becomes 45.
            set { cboKSect.B = (int)value; }
        }

        /// <summary>
        /// Depth
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double H
        {
            // Timber takes the depth from the section box and plate takes it from the depth list.
            get { return type_mat == "timber" ? cboKSect.H : cboKDepth.Value; }
            // Both boxes get the value, so it stays the same after switching type.
            set { cboKSect.H = (int)value; cboKDepth.Value = (int)value; }
        }

        /// <summary>
        /// Alignment: -1 back, 1 front
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int align
        {
            // Index 1 is "Front". Index 0, or no selection, reads as -1 (back).
            get { return cboAlign.SelectedIndex == 1 ? 1 : -1; }
            set
            {
                // Values other than -1 and 1 leave the selection unchanged.
                if (value == -1)
                    cboAlign.SelectedIndex = 0;
                else if (value == 1)
                    cboAlign.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// Gap between plates of left
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double l_gap { get; set; }

        /// <summary>
        /// Gap between plates of right side
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double r_gap { get; set; }

        /// <summary>
        /// Gap between plates of top side
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double t_gap { get; set; }

        /// <summary>
        /// Gap between plates of bottom side
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double b_gap { get; set; }

        /// <summary>
        /// CheckedChanged event of optKMatTimber
        /// Switch between timber and plate controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optKMatTimber_CheckedChanged(object sender, EventArgs e)
        {
            // Switching type runs both radio handlers, one unchecking and one checking. This
            // layout code and the host refresh therefore run twice.
            SwitchControls();

            // This also runs when timber is unchecked, so choosing plate also resets the article
            // to the first item.
            if (cboKArt.Items.Count > 0)
                cboKArt.SelectedIndex = 0;
        }

        /// <summary>
        /// CheckedChanged event of optKMatPlate
        /// Switch between timber and plate controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optKMatPlate_CheckedChanged(object sender, EventArgs e)
        {
            SwitchControls();
            // This also runs when plate is unchecked.
            cboKPlate.MaterialText = "";
        }

        /// <summary>
        /// Switch between timber and plate
        /// </summary>
        private void SwitchControls()
        {
            tableTimber.Visible = optKMatTimber.Checked;
            tablePlate.Visible = optKMatPlate.Checked;

            if (optKMatTimber.Checked)
            {
                // Column 3 of tableLayoutPanel1 is shared. It holds the section box for timber and
                // the depth list for plate.
                if (tableLayoutPanel1.Controls.Contains(cboKDepth))
                    tableLayoutPanel1.Controls.Remove(cboKDepth);
                tableLayoutPanel1.Controls.Add(cboKSect, 3, 0);

                if (tablePlate.Controls.Contains(cboAlign))
                    tablePlate.Controls.Remove(cboAlign);
                if (tablePlate.Controls.Contains(lblAlign))
                    tablePlate.Controls.Remove(lblAlign);
                // The align controls move between tables. They sit in columns 3 and 4 here because
                // the article box spans columns 1 and 2.
                tableTimber.Controls.Add(lblAlign, 3, 0);
                tableTimber.Controls.Add(cboAlign, 4, 0);
            }
            else
            {
                if (tableLayoutPanel1.Controls.Contains(cboKSect))
                    tableLayoutPanel1.Controls.Remove(cboKSect);
                tableLayoutPanel1.Controls.Add(cboKDepth, 3, 0);

                if (tableTimber.Controls.Contains(cboAlign))
                    tableTimber.Controls.Remove(cboAlign);
                if (tableTimber.Controls.Contains(lblAlign))
                    tableTimber.Controls.Remove(lblAlign);
                // In the plate table they sit in columns 2 and 3, after the plate editor in column
                // 1.
                tablePlate.Controls.Add(lblAlign, 2, 0);
                tablePlate.Controls.Add(cboAlign, 3, 0);
            }

            // Act is passed through unchanged so the host can tell which action the refresh
            // belongs to.
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh All if CheckedChange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkK_CheckedChanged(object sender, EventArgs e)
        {
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh when section box is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboKSect_Enter(object sender, EventArgs e)
        {
            // This fires when the box gets focus, not when its value changes.
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh when structure code box is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboKCode_Enter(object sender, EventArgs e)
        {
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh when plate box is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboKPlate_Enter(object sender, EventArgs e)
        {
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh when material box is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboKArt_Enter(object sender, EventArgs e)
        {
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// Refresh when plate depth box is entered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboKDepth_Enter(object sender, EventArgs e)
        {
            if (RefreshRequire != null)
                RefreshRequire(this, Act);
        }

        /// <summary>
        /// side is the control that raised the event, and act is its Act.
        /// </summary>
        public delegate void DlgRefreshRequire(ISide side, string act);
        public event DlgRefreshRequire RefreshRequire;
    }
}
