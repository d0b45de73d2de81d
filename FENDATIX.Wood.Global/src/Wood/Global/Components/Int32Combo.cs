/*
 * A combo box whose text must be an integer, checked the same way as the integer text box.
 * Validate parses the text, applies the Condition bounds, stores the accepted number in
 * PreviousValue, rewrites the text and colors the control. Both the Validating handler and the
 * Value property run it, so picked or typed text is checked when the control validates or Value is
 * read. Empty text is accepted only with EnableEmpthy set, and Value then reads zero.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace FENDATIX.Wood.Global.Components
{
    public class Int32Combo : ComboBox
    {
        public Int32Combo()
            : base()
        {
            this.Validating += new CancelEventHandler(Int32Combo_Validating);
        }

        void Int32Combo_Validating(object sender, CancelEventArgs e)
        {
            if (this.Validate() == true)
                if (this.NewValue != null)
                {
                    int val;
                    // If an allowed empty text passed Validate, this parse fails and subscribers
                    // receive 0.
                    int.TryParse(this.Text, out val);
                    this.NewValue(val);
                }
        }

        private bool Validate()
        {
            if ((this.Text == "") && this.EnableEmpthy == true)
                return (true);
            bool valid = false;
            int tempValue;

            valid = int.TryParse(this.Text, out tempValue);
            if (valid == true)
                switch (this.Condition)
                {
                    // A value equal to MinCondition fails BiggerThan, and one equal to
                    // MaxCondition fails LowerThan. Between keeps both ends, so with bounds 1 and
                    // 10, both 1 and 10 pass.
                    case EnumCondition.BiggerThan: if (tempValue <= MinCondition) valid = false;
                        break;
                    case EnumCondition.LowerThan: if (tempValue >= MaxCondition) valid = false;
                        break;
                    case EnumCondition.Between: if ((tempValue < MinCondition) || (tempValue > MaxCondition)) valid = false;
                        break;
                }
            if (valid == true)
            {
                int prevVal;
                int.TryParse(this.Text, out prevVal);
                this.PreviousValue = prevVal;
                // Normalizes input such as "+12" to "12"; the next read of Text sees the rewritten
                // string.
                this.Text = this.PreviousValue.ToString();
                this.BackColor = Color.White;
            }
            else
                this.BackColor = Globals.WrongBGColor;
            return (valid);
        }
        public delegate void DlgNewValue(int value);
        public enum EnumCondition
        {
            None,
            BiggerThan,
            Between,
            LowerThan
        }
        public event DlgNewValue NewValue;
        public EnumCondition Condition { get; set; }
        public int MinCondition { get; set; }
        public int MaxCondition { get; set; }
        [DefaultValue(false)]
        public bool EnableEmpthy { get; set; }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int Value
        {
            get
            {
                // The empty check comes first, so an allowed empty box reads as 0 without touching
                // PreviousValue.
                if ((this.Text == "") && (this.EnableEmpthy == true))
                    return (0);
                if (this.Validate() == true)
                {

                    int val;
                    int.TryParse(this.Text, out val);
                    return val;
                }
                else
                    return (this.PreviousValue);
            }
            set
            {
                // The assigned number becomes the fallback before validation, so Value keeps
                // returning it even if it breaks the condition.
                this.Text = value.ToString();
                this.PreviousValue = value;
                this.Validate();
                if (NewValue != null)
                {
                    int val;
                    int.TryParse(this.Text, out val);
                    NewValue(val);
                }
            }
        }
        public int PreviousValue { get; set; }
    }

}
