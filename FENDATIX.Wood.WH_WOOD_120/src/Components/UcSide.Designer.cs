using FENDATIX.Wood.Global.Components;

namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    partial class UcSide
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.chkK = new System.Windows.Forms.CheckBox();
            this.optKMatTimber = new System.Windows.Forms.RadioButton();
            this.optKMatPlate = new System.Windows.Forms.RadioButton();
            this.cboKSect = new FENDATIX.Wood.Global.Components.SectionBox();
            this.cboKCode = new FENDATIX.Wood.Global.Components.CodeBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboKArt = new FENDATIX.Wood.Global.Components.MaterialBox();
            this.cboKPlate = new FENDATIX.Wood.Global.Components.UcPlateEdit();
            this.cboKDepth = new FENDATIX.Wood.Global.Components.Int32Combo();
            this.tablePlate = new System.Windows.Forms.TableLayoutPanel();
            this.tableTimber = new System.Windows.Forms.TableLayoutPanel();
            this.cboAlign = new System.Windows.Forms.ComboBox();
            this.lblAlign = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.tablePlate.SuspendLayout();
            this.tableTimber.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.chkK, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.optKMatTimber, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.optKMatPlate, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboKSect, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.cboKCode, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(594, 34);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // chkK
            // 
            this.chkK.AutoSize = true;
            this.chkK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkK.Location = new System.Drawing.Point(3, 3);
            this.chkK.Name = "chkK";
            this.chkK.Size = new System.Drawing.Size(112, 20);
            this.chkK.TabIndex = 0;
            this.chkK.Text = "checkBox1";
            this.chkK.UseVisualStyleBackColor = true;
            this.chkK.CheckedChanged += new System.EventHandler(this.chkK_CheckedChanged);
            // 
            // optKMatTimber
            // 
            this.optKMatTimber.Appearance = System.Windows.Forms.Appearance.Button;
            this.optKMatTimber.AutoSize = true;
            this.optKMatTimber.Checked = true;
            this.optKMatTimber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optKMatTimber.Location = new System.Drawing.Point(121, 3);
            this.optKMatTimber.Name = "optKMatTimber";
            this.optKMatTimber.Size = new System.Drawing.Size(112, 20);
            this.optKMatTimber.TabIndex = 1;
            this.optKMatTimber.TabStop = true;
            this.optKMatTimber.Text = "Timber";
            this.optKMatTimber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.optKMatTimber.UseVisualStyleBackColor = true;
            this.optKMatTimber.CheckedChanged += new System.EventHandler(this.optKMatTimber_CheckedChanged);
            // 
            // optKMatPlate
            // 
            this.optKMatPlate.Appearance = System.Windows.Forms.Appearance.Button;
            this.optKMatPlate.AutoSize = true;
            this.optKMatPlate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optKMatPlate.Location = new System.Drawing.Point(239, 3);
            this.optKMatPlate.Name = "optKMatPlate";
            this.optKMatPlate.Size = new System.Drawing.Size(112, 20);
            this.optKMatPlate.TabIndex = 2;
            this.optKMatPlate.Text = "Plate";
            this.optKMatPlate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.optKMatPlate.UseVisualStyleBackColor = true;
            this.optKMatPlate.CheckedChanged += new System.EventHandler(this.optKMatPlate_CheckedChanged);
            // 
            // cboKSect
            // 
            this.cboKSect.Default = false;
            this.cboKSect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboKSect.FormattingEnabled = true;
            this.cboKSect.Location = new System.Drawing.Point(357, 3);
            this.cboKSect.Name = "cboKSect";
            this.cboKSect.Size = new System.Drawing.Size(112, 21);
            this.cboKSect.TabIndex = 3;
            this.cboKSect.UseVaries = false;
            this.cboKSect.Enter += new System.EventHandler(this.cboKSect_Enter);
            // 
            // cboKCode
            // 
            this.cboKCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboKCode.FormattingEnabled = true;
            this.cboKCode.Location = new System.Drawing.Point(475, 3);
            this.cboKCode.Name = "cboKCode";
            this.cboKCode.Size = new System.Drawing.Size(116, 21);
            this.cboKCode.TabIndex = 4;
            this.cboKCode.UseDefault = false;
            this.cboKCode.UseVaries = false;
            this.cboKCode.Enter += new System.EventHandler(this.cboKCode_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 26);
            this.label1.TabIndex = 5;
            this.label1.Text = "Art. Nr.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 26);
            this.label2.TabIndex = 6;
            this.label2.Text = "Art. Nr.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboKArt
            // 
            this.tableTimber.SetColumnSpan(this.cboKArt, 2);
            this.cboKArt.Default = false;
            this.cboKArt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboKArt.FormattingEnabled = true;
            this.cboKArt.Location = new System.Drawing.Point(121, 3);
            this.cboKArt.Name = "cboKArt";
            this.cboKArt.Size = new System.Drawing.Size(230, 21);
            this.cboKArt.TabIndex = 0;
            this.cboKArt.UseVaries = false;
            this.cboKArt.Enter += new System.EventHandler(this.cboKArt_Enter);
            // 
            // cboKPlate
            // 
            this.cboKPlate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboKPlate.Location = new System.Drawing.Point(118, 0);
            this.cboKPlate.Margin = new System.Windows.Forms.Padding(0);
            this.cboKPlate.Name = "cboKPlate";
            this.cboKPlate.ShowSize = false;
            this.cboKPlate.Size = new System.Drawing.Size(237, 26);
            this.cboKPlate.TabIndex = 0;
            this.cboKPlate.Enter += new System.EventHandler(this.cboKPlate_Enter);
            // 
            // cboKDepth
            // 
            this.cboKDepth.BackColor = System.Drawing.Color.White;
            this.cboKDepth.Condition = FENDATIX.Wood.Global.Components.Int32Combo.EnumCondition.None;
            this.cboKDepth.FormattingEnabled = true;
            this.cboKDepth.Location = new System.Drawing.Point(357, 131);
            this.cboKDepth.MaxCondition = 0;
            this.cboKDepth.MinCondition = 0;
            this.cboKDepth.Name = "cboKDepth";
            this.cboKDepth.PreviousValue = 0;
            this.cboKDepth.Size = new System.Drawing.Size(121, 21);
            this.cboKDepth.TabIndex = 3;
            this.cboKDepth.Text = "0";
            this.cboKDepth.Enter += new System.EventHandler(this.cboKDepth_Enter);
            // 
            // tablePlate
            // 
            this.tablePlate.ColumnCount = 4;
            this.tablePlate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tablePlate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tablePlate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tablePlate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tablePlate.Controls.Add(this.label2, 0, 0);
            this.tablePlate.Controls.Add(this.cboKPlate, 1, 0);
            this.tablePlate.Dock = System.Windows.Forms.DockStyle.Top;
            this.tablePlate.Location = new System.Drawing.Point(0, 34);
            this.tablePlate.Name = "tablePlate";
            this.tablePlate.RowCount = 1;
            this.tablePlate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tablePlate.Size = new System.Drawing.Size(594, 26);
            this.tablePlate.TabIndex = 1;
            // 
            // tableTimber
            // 
            this.tableTimber.ColumnCount = 5;
            this.tableTimber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableTimber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableTimber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableTimber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableTimber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableTimber.Controls.Add(this.cboKArt, 1, 0);
            this.tableTimber.Controls.Add(this.label1, 0, 0);
            this.tableTimber.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableTimber.Location = new System.Drawing.Point(0, 60);
            this.tableTimber.Name = "tableTimber";
            this.tableTimber.RowCount = 1;
            this.tableTimber.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableTimber.Size = new System.Drawing.Size(594, 26);
            this.tableTimber.TabIndex = 2;
            // 
            // cboAlign
            // 
            this.cboAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlign.FormattingEnabled = true;
            this.cboAlign.Items.AddRange(new object[] {
            "Back",
            "Front"});
            this.cboAlign.Location = new System.Drawing.Point(478, 131);
            this.cboAlign.Name = "cboAlign";
            this.cboAlign.Size = new System.Drawing.Size(121, 21);
            this.cboAlign.TabIndex = 4;
            // 
            // lblAlign
            // 
            this.lblAlign.Location = new System.Drawing.Point(357, 217);
            this.lblAlign.Name = "lblAlign";
            this.lblAlign.Size = new System.Drawing.Size(100, 23);
            this.lblAlign.TabIndex = 5;
            this.lblAlign.Text = "Align";
            this.lblAlign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // UcSide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblAlign);
            this.Controls.Add(this.cboAlign);
            this.Controls.Add(this.tableTimber);
            this.Controls.Add(this.tablePlate);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.cboKDepth);
            this.Name = "UcSide";
            this.Size = new System.Drawing.Size(594, 354);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tablePlate.ResumeLayout(false);
            this.tablePlate.PerformLayout();
            this.tableTimber.ResumeLayout(false);
            this.tableTimber.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox chkK;
        private System.Windows.Forms.RadioButton optKMatTimber;
        private System.Windows.Forms.RadioButton optKMatPlate;
        private FENDATIX.Wood.Global.Components.SectionBox cboKSect;
        private FENDATIX.Wood.Global.Components.CodeBox cboKCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private FENDATIX.Wood.Global.Components.MaterialBox cboKArt;
        private FENDATIX.Wood.Global.Components.UcPlateEdit cboKPlate;
        private FENDATIX.Wood.Global.Components.Int32Combo cboKDepth;
        private System.Windows.Forms.TableLayoutPanel tableTimber;
        private System.Windows.Forms.TableLayoutPanel tablePlate;
        private System.Windows.Forms.ComboBox cboAlign;
        private System.Windows.Forms.Label lblAlign;
    }
}
