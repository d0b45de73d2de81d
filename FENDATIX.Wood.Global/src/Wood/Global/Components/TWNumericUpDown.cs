/*
 * A numeric up-down control that, on double-click, selects as many characters as Value has in its
 * ToString form, so the entry can be typed over.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace FENDATIX.Wood.Global.Components
{
    public class TWNumericUpDown : NumericUpDown
    {
        public TWNumericUpDown() : base()
        {
            this.DoubleClick += new EventHandler(TWNumericUpDown_DoubleClick);
        }

        void TWNumericUpDown_DoubleClick(object sender, EventArgs e)
        {
            this.Select(0, this.Value.ToString().Length);
        }
    }
}
