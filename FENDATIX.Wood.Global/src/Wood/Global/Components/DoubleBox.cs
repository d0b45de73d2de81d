/*
 * A text box holding a double that parses its text, checks it against optional bounds and colors
 * itself to show whether the entry is acceptable. Validate is the shared step, called by the
 * Validating handler, both Value accessors and both bound setters. On success it stores the number
 * in PreviousValue and rewrites the text in normalized form. While the text is invalid, Value
 * returns the last accepted number.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace FENDATIX.Wood.Global.Components
{
    public class DoubleBox : TextBox
    {
        public DoubleBox()
            : base()
        {
            // Starts at zero so PreviousValue already holds a fallback before anything is typed.
            this.Value = 0;
            this.Validating += new CancelEventHandler(FloatBox_Validating);
        }

        void FloatBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.Validate() == true)
                if (this.NewValue != null)
                {
                    double val;
                    // Parsed again because Validate returns only a flag; the text has already
                    // passed the bound check here.
                    Globals.TryParseDouble(this.Text, out val);
                    this.NewValue(val);
                }
        }

        private bool Validate()
        {
            bool valid = false;
            double tempValue;

            valid = Globals.TryParseDouble(this.Text, out tempValue);
            if (valid == true)
                switch (this.Condition)
                {
                    // BiggerThan and LowerThan are strict, while Between includes both ends. With
                    // MinCondition 5, BiggerThan rejects 5 and accepts 5.1. None skips the check.
                    case EnumCondition.BiggerThan: if (tempValue <= MinCondition) valid = false;
                        break;
                    case EnumCondition.LowerThan: if (tempValue >= MaxCondition) valid = false;
                        break;
                    case EnumCondition.Between: if ((tempValue < MinCondition) || (tempValue > MaxCondition)) valid = false;
                        break;
                }
            if (valid == true)
            {
                double prevVal;
                Globals.TryParseDouble(this.Text, out prevVal);
                this.PreviousValue = prevVal;
                // Replaces the typed text with the parsed number's ToString form, so the display
                // matches what Value returns.
                this.Text = this.PreviousValue.ToString();
                this.BackColor = Color.White;
            }
            else
                this.BackColor = Globals.WrongBGColor;
            return (valid);
        }
        public delegate void DlgNewValue(double value);
        public enum EnumCondition
        {
            None,
            BiggerThan,
            Between,
            LowerThan
        }
        public event DlgNewValue NewValue;
        public EnumCondition Condition { get; set; }
        private double min = double.MinValue;
        public double MinCondition
        {
            get { return min; }
            set { min = value; Validate(); }
        }
        private double max = double.MaxValue;
        public double MaxCondition
        {
            get { return max; }
            set { max = value; Validate(); }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Value
        {
            get
            {
                // Reading Value validates, which may rewrite Text or change the color; an invalid
                // entry yields PreviousValue instead.
                if (this.Validate() == true)
                {
                    double val;
                    Globals.TryParseDouble(this.Text, out val);
                    return val;
                }
                else
                    return (this.PreviousValue);
            }
            set
            {
                this.Text = value.ToString();
                this.PreviousValue = value;
                this.Validate();
                // Subscribers are notified even when the assigned number fails the current
                // condition.
                if (NewValue != null)
                {
                    double val;
                    Globals.TryParseDouble(this.Text, out val);
                    NewValue(val);
                }
            }
        }
        public double PreviousValue { get; set; }
    }
}
