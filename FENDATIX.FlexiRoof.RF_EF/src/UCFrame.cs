/*
 * Edits a frame's paper format, scale and numbering in a four-column grid of labels and boxes.
 * SetList gives the format names with their widths and heights, matched by index to the combo box
 * items. SetControls then shows the scale and selects the format whose size equals width and
 * height, and the setting flag keeps that selection silent. When the user picks a format, its size
 * becomes MinWidth and MinHeight and MinValuesChanged is raised. The TextString overloads copy the
 * frame numbering to and from the boxes, and GetControls reads the scale back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FENDATIX.Wood.Global;

namespace FENDATIX.FlexiRoof.RF_EF
{
    /// <summary>
    /// The frame part of the batch dialogs: the paper format, whose size is the frame's minimum,
    /// the scale, and the numbering of the frames. Choosing another format raises
    /// MinValuesChanged.
    /// </summary>
    public class UCFrame : UserControl, IStructureProperty
    {
        private readonly ComboBox cmbFormat = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox txtScale = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtValue = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtIncrement = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtPrefix = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox txtSufix = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Index i of widths and of heights is the size of combo box item i; SetList replaces both.
        /// </summary>
        private List<double> widths = new List<double>();
        private List<double> heights = new List<double>();
        /// <summary>
        /// True only while SetControls moves the selection, so the handler does not overwrite
        /// MinWidth and MinHeight or raise the event.
        /// </summary>
        private bool setting;

        public UCFrame()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4 };
            AddRow(table, "Format", cmbFormat, "Scale 1:", txtScale);
            AddRow(table, "Number", txtValue, "Increment", txtIncrement);
            AddRow(table, "Prefix", txtPrefix, "Suffix", txtSufix);
            Controls.Add(table);
            cmbFormat.SelectedIndexChanged += cmbFormat_SelectedIndexChanged;
        }

        private static void AddRow(TableLayoutPanel table, string label1, Control control1, string label2, Control control2)
        {
            table.Controls.Add(new Label { Text = label1, AutoSize = true });
            table.Controls.Add(control1);
            table.Controls.Add(new Label { Text = label2, AutoSize = true });
            table.Controls.Add(control2);
        }

        public event EventHandler MinValuesChanged;

        public double MinWidth { get; set; }
        public double MinHeight { get; set; }
        public double width { get; set; }
        public double height { get; set; }
        public double scale { get; set; }

        /// <summary>
        /// The paper formats: their names, sizes and attributes.
        /// </summary>
        public void SetList(List<string> names, List<double> widths, List<double> heights, List<short> atr1, List<short> atr2, List<short> atr3, List<short> atr4)
        {
            // The lists are stored by reference, so later changes the caller makes to them are
            // seen by SetControls and the handler.
            this.widths = widths;
            this.heights = heights;
            cmbFormat.Items.Clear();
            cmbFormat.Items.AddRange(names.ToArray());
        }

        /// <summary>
        /// Shows the scale and selects the format of the frame's size, whose size becomes the
        /// minimum; no event is raised.
        /// </summary>
        public void SetControls()
        {
            txtScale.Text = scale.ToString();
            // Picks the first index where both width and height are exactly equal. For example,
            // widths [420, 297] and heights [297, 210] with a 297 by 210 frame give 1. With no
            // match it gives -1, which leaves no format selected.
            int index = Enumerable.Range(0, Math.Min(widths.Count, heights.Count)).Where(i => widths[i] == width && heights[i] == height).DefaultIfEmpty(-1).First();
            setting = true;
            cmbFormat.SelectedIndex = index;
            setting = false;
            // With no match, MinWidth and MinHeight keep the values they had.
            if (index >= 0)
            {
                MinWidth = widths[index];
                MinHeight = heights[index];
            }
        }

        public void SetControls(TextString text)
        {
            SetNum(text.value, text.increment, text.sufix);
            txtPrefix.Text = text.prefix;
        }

        /// <summary>
        /// Takes the scale back; a scale that is not a number is left as it was.
        /// </summary>
        public void GetControls()
        {
            double value;
            if (Globals.TryParseDouble(txtScale.Text, out value))
                scale = value;
        }

        public void GetControls(TextString text)
        {
            // Reads the scale too, so one call takes back the scale and all four numbering texts.
            GetControls();
            text.value = txtValue.Text;
            text.increment = txtIncrement.Text;
            text.prefix = txtPrefix.Text;
            text.sufix = txtSufix.Text;
        }

        public void SetNum(string value, string increment, string sufix)
        {
            txtValue.Text = value;
            txtIncrement.Text = increment;
            txtSufix.Text = sufix;
        }

        public void DisableFrameNumber()
        {
            txtValue.Enabled = txtIncrement.Enabled = txtPrefix.Enabled = txtSufix.Enabled = false;
        }

        private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 has no size to read in the lists.
            if (setting || cmbFormat.SelectedIndex < 0)
                return;
            MinWidth = widths[cmbFormat.SelectedIndex];
            MinHeight = heights[cmbFormat.SelectedIndex];
            if (MinValuesChanged != null)
                MinValuesChanged(this, e);
        }
    }
}
