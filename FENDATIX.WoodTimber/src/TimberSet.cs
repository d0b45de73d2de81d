using System;
using System.Windows.Forms;

using FENDATIX.Wood.Global;
using FENDATIX.Wood.WH_WOOD_910;

namespace FENDATIX.WoodTimber
{
    /// <summary>
    /// The GLOBSET dialog: the global timber's section, material (Art_nr), code and layer. Its
    /// body is the timber setup of WH_WOOD_910, with a field for the layer below it.
    /// </summary>
    public class TimberSet : Form
    {
        private readonly UcTimberSetup timberSetup = new UcTimberSetup();
        private readonly TextBox txtLay = new TextBox();

        public TimberSet()
        {
            Text = "Timber settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(timberSetup, 0, 0);
            layout.SetColumnSpan(timberSetup, 2);
            layout.Controls.Add(new Label { Text = "Layer", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            txtLay.Width = 160;
            layout.Controls.Add(txtLay, 1, 1);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(btnOk, 0, 2);
            layout.Controls.Add(btnCancel, 1, 2);
            Controls.Add(layout);
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            // The lists come from the common data of the installation, which the hub's defaults
            // locate; until they are set the boxes stay free text.
            if (!string.IsNullOrEmpty(AppDefaults.InstalationPath))
                timberSetup.SetControl();
        }

        public double H
        {
            get { return timberSetup.H; }
            set { timberSetup.H = (int)Math.Round(value); }
        }

        public double B
        {
            get { return timberSetup.B; }
            set { timberSetup.B = (int)Math.Round(value); }
        }

        public string Art_nr
        {
            get { return timberSetup.material; }
            set { timberSetup.material = value; }
        }

        public string Code
        {
            get { return timberSetup.code; }
            set { timberSetup.code = value; }
        }

        public string Lay
        {
            get { return txtLay.Text; }
            set { txtLay.Text = value; }
        }
    }
}
