namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    partial class UcPlates2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.txtTop = new System.Windows.Forms.NumericUpDown();
            this.txtLeft = new System.Windows.Forms.NumericUpDown();
            this.txtBottom = new System.Windows.Forms.NumericUpDown();
            this.txtVerGap = new System.Windows.Forms.NumericUpDown();
            this.txtHorGap = new System.Windows.Forms.NumericUpDown();
            this.txtRight = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.txtTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVerGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHorGap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRight)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(102, 9);
            this.txtTop.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtTop.Minimum = new decimal(new int[] { 5000, 0, 0, -2147483648 });
            this.txtTop.Name = "txtTop";
            this.txtTop.Size = new System.Drawing.Size(64, 20);
            this.txtTop.TabIndex = 0;
            this.txtTop.ValueChanged += new System.EventHandler(this.txtTop_ValueChanged);
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(10, 168);
            this.txtLeft.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtLeft.Minimum = new decimal(new int[] { 5000, 0, 0, -2147483648 });
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.Size = new System.Drawing.Size(64, 20);
            this.txtLeft.TabIndex = 1;
            this.txtLeft.ValueChanged += new System.EventHandler(this.txtLeft_ValueChanged);
            // 
            // txtBottom
            // 
            this.txtBottom.Location = new System.Drawing.Point(102, 251);
            this.txtBottom.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtBottom.Minimum = new decimal(new int[] { 5000, 0, 0, -2147483648 });
            this.txtBottom.Name = "txtBottom";
            this.txtBottom.Size = new System.Drawing.Size(64, 20);
            this.txtBottom.TabIndex = 2;
            this.txtBottom.ValueChanged += new System.EventHandler(this.txtBottom_ValueChanged);
            // 
            // txtVerGap
            // 
            this.txtVerGap.Location = new System.Drawing.Point(240, 168);
            this.txtVerGap.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtVerGap.Name = "txtVerGap";
            this.txtVerGap.Size = new System.Drawing.Size(64, 20);
            this.txtVerGap.TabIndex = 3;
            this.txtVerGap.ValueChanged += new System.EventHandler(this.txtVerGap_ValueChanged);
            // 
            // txtHorGap
            // 
            this.txtHorGap.Location = new System.Drawing.Point(336, 78);
            this.txtHorGap.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtHorGap.Name = "txtHorGap";
            this.txtHorGap.Size = new System.Drawing.Size(64, 20);
            this.txtHorGap.TabIndex = 4;
            this.txtHorGap.ValueChanged += new System.EventHandler(this.txtHorGap_ValueChanged);
            // 
            // txtRight
            // 
            this.txtRight.Location = new System.Drawing.Point(468, 168);
            this.txtRight.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
            this.txtRight.Minimum = new decimal(new int[] { 5000, 0, 0, -2147483648 });
            this.txtRight.Name = "txtRight";
            this.txtRight.Size = new System.Drawing.Size(64, 20);
            this.txtRight.TabIndex = 5;
            this.txtRight.ValueChanged += new System.EventHandler(this.txtRight_ValueChanged);
            // 
            // UcPlates2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtRight);
            this.Controls.Add(this.txtHorGap);
            this.Controls.Add(this.txtVerGap);
            this.Controls.Add(this.txtBottom);
            this.Controls.Add(this.txtLeft);
            this.Controls.Add(this.txtTop);
            this.DoubleBuffered = true;
            this.Name = "UcPlates2";
            this.Size = new System.Drawing.Size(569, 319);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcPlates2_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.txtTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVerGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtHorGap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown txtTop;
        private System.Windows.Forms.NumericUpDown txtLeft;
        private System.Windows.Forms.NumericUpDown txtBottom;
        private System.Windows.Forms.NumericUpDown txtVerGap;
        private System.Windows.Forms.NumericUpDown txtHorGap;
        private System.Windows.Forms.NumericUpDown txtRight;
    }
}
