using System;
using System.Windows.Forms;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.RF_EF
{
    /// <summary>
    /// The cell of the batch dialogs: its size, and whether it takes the frame's size. Only the
    /// user's click on the check box raises CheckedChanded.
    /// </summary>
    public class UCCell : UserControl, IStructureProperty
    {
        private readonly CheckBox chkUse = new CheckBox { Text = "Cell uses the frame size", Dock = DockStyle.Top, AutoSize = true };
        private bool setting;

        public UCCell()
        {
            Controls.Add(chkUse);
            chkUse.CheckedChanged += chkUse_CheckedChanged;
        }

        public event EventHandler CheckedChanded;

        public double width { get; set; }
        public double height { get; set; }

        public int UseFrameSize
        {
            get { return chkUse.Checked ? 1 : 0; }
            set
            {
                setting = true;
                chkUse.Checked = value == 1;
                setting = false;
            }
        }

        private void chkUse_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting && CheckedChanded != null)
                CheckedChanded(this, e);
        }
    }
}
