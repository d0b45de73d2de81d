/*
 * Wraps a check box and a list-number position in a user control; Use reads and writes the check
 * box as 0 or 1, and Position holds the X and Y coordinates.
 */
using System;
using System.Windows.Forms;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.RF_EF
{
    /// <summary>
    /// The list number of the batch dialogs: whether it is drawn, and where. Only the user's click
    /// on the check box raises CheckedChanged.
    /// </summary>
    public class UCListNumber : UserControl, IStructureProperty
    {
        private readonly CheckBox chkUse = new CheckBox { Text = "List number", Dock = DockStyle.Top, AutoSize = true };
        private bool setting;

        public UCListNumber()
        {
            Position = new ListNumberPosition();
            Controls.Add(chkUse);
            chkUse.CheckedChanged += chkUse_CheckedChanged;
        }

        public event EventHandler CheckedChanged;

        public ListNumberPosition Position { get; set; }

        public int Use
        {
            get { return chkUse.Checked ? 1 : 0; }
            // Only 1 checks the box; any other value, such as 2, unchecks it and then reads back
            // as 0.
            set
            {
                // The flag makes chkUse_CheckedChanged skip the event for this change made from
                // code.
                setting = true;
                chkUse.Checked = value == 1;
                setting = false;
            }
        }

        private void chkUse_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting && CheckedChanged != null)
                CheckedChanged(this, e);
        }
    }

    public class ListNumberPosition : IStructureProperty
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}
