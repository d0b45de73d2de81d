/*
 * A combo box for a section written as two integers joined by "x", with H before the x and B after
 * it. Setting H or B redraws the text at once. The Validating handler parses typed text back into
 * the two fields and redraws it. When both are zero and Default is set, the text becomes
 * "[Default]". FF turns the parsing off, and UseVaries lets an empty value show "[Varies]".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace FENDATIX.Wood.Global.Components
{
    public class SectionBox : ComboBox
    {
        public SectionBox()
        {
            this.Validating += new CancelEventHandler(SectionBox_Validating);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        public bool FF { get; set; }

        int b;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int B
        {
            get
            { return (b); }
            set
            {
                b = value; setSection(H, B);
            }
        }
        int h;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int H
        {
            get
            { return (h); }
            set { h = value; setSection(H, B); }
        }
        [DefaultValue("false")]
        public bool UseVaries { get; set; }
        public override string Text
        {
            get
            {
                if ((UseVaries) && (base.Text == "[Varies]"))
                    return "";
                return base.Text;
            }
            set
            {
                if ((UseVaries) && (value == ""))
                    base.Text = "[Varies]";
                else
                    base.Text = value;
            }
        }
        public bool Default { get; set; }
        public void SetControl()
        {
            Global.CommonData.CommonData.FillJedDta("section.dta", this);
        }
        void SectionBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.FF == true)
                return;
            if (UseVaries && base.Text == "[Varies]")
                return;
            if (this.Text == "[Default]")
            {
                // Writing the fields instead of H and B bypasses their setters, so the placeholder
                // text is left as it is.
                this.h = 0;
                this.b = 0;
                return;
            }
            if (Text.Contains('x'))
            {
                int i = Text.IndexOf('x');
                int val;
                // Each side is parsed separately, and a side that fails keeps its old number, so
                // "120xabc" changes only H.
                if (int.TryParse(Text.Substring(0, i), out val))
                    this.h = val;
                if (int.TryParse(Text.Substring(i + 1), out val))
                    this.b = val;
            }
            // Text without an x parses nothing, so this redraw restores the previous section;
            // other input comes back normalized.
            setSection(H, B);
        }
        private void setSection(int h, int b)
        {
            if (h == 0 && b == 0 && Default)
                this.Text = "[Default]";
            else
            this.Text = h.ToString() + "x" + b.ToString();
        }
    }
}
