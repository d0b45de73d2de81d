using FENDATIX.FlexiRoof.DvxControls.Properties;
using FENDATIX.Wood.Global.Components;
namespace FENDATIX.FlexiRoof.DvxControls.Components
{
    public class DvEditBox : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ToolTip toolTip1;
        public DvEditBox(EditMode mode)
        {
            InitializeComponent();
            this.Mode = mode;
            switch (Mode)
            {
                case EditMode.Material:
                    Matbox = new MaterialBox();
                    Matbox.Dock = System.Windows.Forms.DockStyle.Fill;
                    Matbox.KeyUp
                        += new System.Windows.Forms.KeyEventHandler(textBox1_KeyUp);
                    Matbox.SetControl();
                    panel1.Controls.Add(Matbox);
                    button1.Visible = false;
                    break;
                case EditMode.Code:
                    Codebox = new CodeBox();
                    Codebox.Dock = System.Windows.Forms.DockStyle.Fill;
                    Codebox.KeyUp
                        += new System.Windows.Forms.KeyEventHandler(textBox1_KeyUp);
                    Codebox.SetControl();
                    panel1.Controls.Add(Codebox);
                    button1.Visible = false;
                    break;
                default:
                    EditBox = new System.Windows.Forms.TextBox();
                    EditBox.Dock = System.Windows.Forms.DockStyle.Fill;
                    EditBox.Validating
                        += new System.ComponentModel.CancelEventHandler(textBox1_Validating);
                    EditBox.KeyUp
                        += new System.Windows.Forms.KeyEventHandler(textBox1_KeyUp);
                    panel1.Controls.Add(EditBox);
                    break;
            }
        }
        #region 멤버
        public EditMode Mode { get; private set; }
        public void FocusTextBox()
        {
            switch (Mode)
            {
                case EditMode.Material: 
                case EditMode.Code:
                    break;
                default:
                    EditBox.SelectAll();
                    EditBox.Focus();
                    break;
            }
        }
        public string Value
        {
            get
            {
                switch (Mode)
                {
                    case EditMode.Material:
                        return Matbox.Text;
                    case EditMode.Code:
                        return Codebox.Text;
                    default:
                        return EditBox.Text;
                }
            }
            set
            {
                switch (Mode)
                {
                    case EditMode.Material:
                        Matbox.Text = value;
                        break;
                    case EditMode.Code:
                        Codebox.Text = value;
                        break;
                    default:
                        EditBox.Text = value;
                        break;
                }
            }
        }
        #endregion
        #region 이벤트
        public event System.EventHandler CloseEditor;
        public event System.EventHandler GoMeasure;
        private void button1_Click(object sender, System.EventArgs e)
        {
            if (CloseEditor != null)
            {
                CloseEditor(this, new System.EventArgs());
            }
            if (GoMeasure != null)
            {
                GoMeasure(this, new System.EventArgs());
            }
        }
        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox EditBox;
        public Entities.Properties.DvProperty Property { get; set; }
        private FENDATIX.Wood.Global.Components.MaterialBox Matbox;
        private FENDATIX.Wood.Global.Components.CodeBox Codebox;
        public event System.EventHandler OK;
        private void textBox1_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                this.PressEnter();
                e.Handled = true;
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                if (CloseEditor != null)
                {
                    CloseEditor(this, new System.EventArgs());
                }
            }
        }

        public void PressEnter()
        {
            switch (Mode)
            {
                case EditMode.Text:
                    this.textBox1_Validating(EditBox,
                        new System.ComponentModel.CancelEventArgs(false));
                    break;
                case EditMode.Material:
                    Property.Value = this.Matbox.Text;
                    break;
                case EditMode.Code:
                    Property.Value = this.Codebox.Text;
                    break;
            }
            if (OK != null)
            {
                OK(this, new System.EventArgs());
            }
        }

        private void DvEditBox_Load(object sender, System.EventArgs e)
        {
            if (Property != null)
            {
                switch (Mode)
                {
                    case EditMode.Material:
                        Matbox.Text = Property.Value.ToString();
                        break;
                    case EditMode.Code:
                        Codebox.Text = Property.Value.ToString();
                        break;
                    default:
                        if (Property.Angular)
                        {
                            EditBox.Text = (((float)Property.Value) * 180 / (float)System.Math.PI).ToString("0.0");
                        }
                        else
                        {
                            EditBox.Text = Property.Value.ToString();
                        }
                        break;
                }
                if (Property.EdithWith != -1)
                {
                    this.Width = Property.EdithWith + 16;
                }
            }
        }

        private void textBox1_Validating(object sender,
            System.ComponentModel.CancelEventArgs e)
        {
            if (Property != null)
            {
                switch (Property.Type)
                {
                    case Entities.Properties.DvPropertyType.INTEGER:
                        int numval;
                        if (int.TryParse(EditBox.Text, out numval))
                        {
                            Property.Value = numval;
                            this.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            this.BackColor = System.Drawing.Color.Red;
                        }
                        break;
                    case Entities.Properties.DvPropertyType.REAL:
                        float snumval;

                        if (FENDATIX.Wood.Global.Globals.TryParseFloat(EditBox.Text, out snumval))
                        {
                            if (Property.Angular)
                            {
                                snumval = snumval * (float)System.Math.PI / 180F;
                            }
                            Property.Value = snumval;
                            this.BackColor = System.Drawing.Color.White;
                        }
                        else
                        {
                            this.BackColor = System.Drawing.Color.Red;
                        }
                        break;
                    case Entities.Properties.DvPropertyType.STRING:
                        Property.Value = EditBox.Text;
                        break;
                }
            }
        }

        internal void SetImageAndToolTip()
        {
            if (GoMeasure != null)
            {
                button1.BackgroundImage = FENDATIX.FlexiRoof.DvxControls.Properties.Resources.dimSet;
                toolTip1.SetToolTip(button1, "Get distance");
            }
        }

        private void DvEditBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }
        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackgroundImage = global::FENDATIX.FlexiRoof.DvxControls.Properties.Resources.DeleteHS;
            this.button1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.button1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button1.Dock = System.Windows.Forms.DockStyle.Right;
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Location = new System.Drawing.Point(60, 0);
            this.button1.Margin = new System.Windows.Forms.Padding(0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(18, 23);
            this.button1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.button1, "Close");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(60, 23);
            this.panel1.TabIndex = 2;
            // 
            // DvEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button1);
            this.MinimumSize = new System.Drawing.Size(70, 25);
            this.Name = "DvEditBox";
            this.Size = new System.Drawing.Size(78, 23);
            this.Load += new System.EventHandler(this.DvEditBox_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DvEditBox_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
