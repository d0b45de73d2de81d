/*
 * A combo box for a scale written as "1 : n". It keeps the number n in a field and shows it with
 * that prefix. On validation it parses the typed text back into the number.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace FENDATIX.Wood.Global.Components
{
    public class ScaleBox : ComboBox
    {
        public ScaleBox()
        {
            this.Validating += new CancelEventHandler(ScaleBox_Validating);
        }

        void ScaleBox_Validating(object sender, CancelEventArgs e)
        {
            double tVal;
            // Spaces are dropped first, so "1 : 50", "1:50" and "50" all parse to 50. Unparsable
            // text restores the last value and redraws it.
            if (this.Text.Replace(" ","").StartsWith("1:"))
            {
                 if (Global.Globals.TryParseDouble(this.Text.Replace(" ", "").Substring(2), out tVal) == true)
                    this.Value = tVal;
                else
                    this.Value = _value;
            }
            else
                if (Global.Globals.TryParseDouble(this.Text.Replace(" ", ""), out tVal) == true)
                    this.Value = tVal;
                else
                    this.Value = _value;
        }

        public void SetControl()
        {
            Global.CommonData.CommonData.FillJedDta("scale.dta", this);
            // Loaded items get the same prefix, so picking one reads like typed input.
            for (int i = 0; i < this.Items.Count; i++)
                this.Items[i] = "1 : " + this.Items[i].ToString();
        }
        private double _value;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Value
        {
            get { return (_value); }
            set { _value = value; this.Text = "1 : "+ value.ToString(); }
        }

    }
}
