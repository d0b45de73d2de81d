/*
 * A combo box whose Text maps an empty value to a visible placeholder and back. Callers read an
 * empty string while "[Varies]" or "[Default]" is shown for an enabled mode. Its items are filled
 * from "code.dta" through FillJedDta.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace FENDATIX.Wood.Global.Components
{
    public class CodeBox : ComboBox
    {
        public CodeBox()
            : base()
        {
            // New boxes show "[Default]" for an empty value unless the caller switches this off.
            UseDefault = true;
        }


        public bool UseDefault
        {
            get;
            set;
        }
        [DefaultValue("false")]
        public bool UseVaries
        {
            get;
            set;
        }
        public override string Text
        {
            get
            {
                if ((UseVaries) && (base.Text == "[Varies]"))
                    return "";
                if (UseDefault && (base.Text == "[Default]"))
                    return "";
                return base.Text;
            }
            set
            {
                // UseVaries wins: with both flags set, an empty value shows "[Varies]", not
                // "[Default]".
                if ((UseVaries) && (value == ""))
                    base.Text = "[Varies]";
                else
                    if (value == "")
                        base.Text = UseDefault == true ? "[Default]" : "";
                    else
                        base.Text = value;
            }
        }
        public void SetControl()
        {
            Global.CommonData.CommonData.FillJedDta("code.dta", this);
        }
    }
}
