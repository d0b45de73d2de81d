/*
 * A combo box whose items are filled from "material.dta" through FillJedDta. It runs DoplnText on
 * every key release and maps an empty value to a placeholder in Text.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace FENDATIX.Wood.Global.Components
{
    /// <summary>
    /// COmboBox pro materiály
    /// </summary>
    public class MaterialBox : ComboBox
    {
        public MaterialBox() : base()
        {
            this.KeyUp += new KeyEventHandler(MaterialBox_KeyUp);
        }
        public void SetControl()
        {
            Global.CommonData.CommonData.FillJedDta("material.dta", this);
        }

        void MaterialBox_KeyUp(object sender, KeyEventArgs e)
        {
            Global.Globals.DoplnText(this, (int)e.KeyCode);
        }

        public bool Default { get; set; }
        [DefaultValue("false")]
        public bool UseVaries { get; set; }
        public override string Text
        {
            get
            {
                if ((UseVaries) && (base.Text == "[Varies]"))
                    return "";
                // Unlike the code box, "[Default]" is read back as empty here whatever the flags
                // are.
                if (base.Text == "[Default]")
                    return "";
                return base.Text;
            }
            set
            {
                // An empty value shows "[Varies]" when UseVaries is set and "[Default]" otherwise;
                // there is no switch to leave it blank.
                if ((UseVaries) && (value == ""))
                    base.Text = "[Varies]";
                else
                    if (value == "")
                        base.Text = "[Default]";
                    else
                        base.Text = value;
            }
        }
    }
    
}
