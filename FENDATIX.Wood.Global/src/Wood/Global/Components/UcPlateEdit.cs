using System.ComponentModel;
using System.Windows.Forms;

namespace FENDATIX.Wood.Global.Components
{
    /// <summary>
    /// ComboBox for plate materials, filled from plat_mat.dta. An entry holds the material name
    /// and, in its last nine characters, the plate size ("12 mm Fermacell ... 1200x3600");
    /// without ShowSize the list shows the name alone. MaterialText is always the whole entry.
    /// </summary>
    public class UcPlateEdit : ComboBox
    {
        public UcPlateEdit() : base()
        {
            FormattingEnabled = true;
            Format += UcPlateEdit_Format;
        }

        public void SetControl()
        {
            Global.CommonData.CommonData.FillJedDta("plat_mat.dta", this);
        }

        [DefaultValue(true)]
        public bool ShowSize { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string MaterialText
        {
            get { return SelectedItem as string ?? Text; }
            set
            {
                SelectedItem = Items.Contains(value) ? value : null;
                if (SelectedItem == null)
                    Text = value;
            }
        }

        private void UcPlateEdit_Format(object sender, ListControlConvertEventArgs e)
        {
            string entry = e.ListItem as string;
            if (!ShowSize && entry != null && entry.Length > 9)
                e.Value = entry.Substring(0, entry.Length - 9).TrimEnd();
        }
    }
}
