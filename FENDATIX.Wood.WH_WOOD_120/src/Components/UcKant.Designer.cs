namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    partial class UcKant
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

        private void InitializeComponent()
        {
            this.txtKTL = new System.Windows.Forms.NumericUpDown();
            this.txtKTR = new System.Windows.Forms.NumericUpDown();
            this.txtKRT = new System.Windows.Forms.NumericUpDown();
            this.txtKRB = new System.Windows.Forms.NumericUpDown();
            this.txtKLT = new System.Windows.Forms.NumericUpDown();
            this.txtKLB = new System.Windows.Forms.NumericUpDown();
            this.txtKBL = new System.Windows.Forms.NumericUpDown();
            this.txtKBR = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.txtKTL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKTR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKRT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKRB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKLT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKLB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKBL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKBR)).BeginInit();
            this.SuspendLayout();
            // 
            // txtKTL
            // 
            this.txtKTL.Location = new System.Drawing.Point(178, 11);
            this.txtKTL.Name = "txtKTL";
            this.txtKTL.Size = new System.Drawing.Size(65, 20);
            this.txtKTL.TabIndex = 0;
            this.txtKTL.ValueChanged += new System.EventHandler(this.txtKTL_ValueChanged);
            // 
            // txtKTR
            // 
            this.txtKTR.Location = new System.Drawing.Point(333, 11);
            this.txtKTR.Name = "txtKTR";
            this.txtKTR.Size = new System.Drawing.Size(65, 20);
            this.txtKTR.TabIndex = 1;
            this.txtKTR.ValueChanged += new System.EventHandler(this.txtKTR_ValueChanged);
            // 
            // txtKRT
            // 
            this.txtKRT.Location = new System.Drawing.Point(499, 56);
            this.txtKRT.Name = "txtKRT";
            this.txtKRT.Size = new System.Drawing.Size(65, 20);
            this.txtKRT.TabIndex = 2;
            this.txtKRT.ValueChanged += new System.EventHandler(this.txtKRT_ValueChanged);
            // 
            // txtKRB
            // 
            this.txtKRB.Location = new System.Drawing.Point(499, 142);
            this.txtKRB.Name = "txtKRB";
            this.txtKRB.Size = new System.Drawing.Size(65, 20);
            this.txtKRB.TabIndex = 3;
            this.txtKRB.ValueChanged += new System.EventHandler(this.txtKRB_ValueChanged);
            // 
            // txtKLT
            // 
            this.txtKLT.Location = new System.Drawing.Point(11, 56);
            this.txtKLT.Name = "txtKLT";
            this.txtKLT.Size = new System.Drawing.Size(65, 20);
            this.txtKLT.TabIndex = 4;
            this.txtKLT.ValueChanged += new System.EventHandler(this.txtKLT_ValueChanged);
            // 
            // txtKLB
            // 
            this.txtKLB.Location = new System.Drawing.Point(11, 142);
            this.txtKLB.Name = "txtKLB";
            this.txtKLB.Size = new System.Drawing.Size(65, 20);
            this.txtKLB.TabIndex = 5;
            this.txtKLB.ValueChanged += new System.EventHandler(this.txtKLB_ValueChanged);
            // 
            // txtKBL
            // 
            this.txtKBL.Location = new System.Drawing.Point(178, 190);
            this.txtKBL.Name = "txtKBL";
            this.txtKBL.Size = new System.Drawing.Size(65, 20);
            this.txtKBL.TabIndex = 6;
            this.txtKBL.ValueChanged += new System.EventHandler(this.txtKBL_ValueChanged);
            // 
            // txtKBR
            // 
            this.txtKBR.Location = new System.Drawing.Point(333, 190);
            this.txtKBR.Name = "txtKBR";
            this.txtKBR.Size = new System.Drawing.Size(65, 20);
            this.txtKBR.TabIndex = 7;
            this.txtKBR.ValueChanged += new System.EventHandler(this.txtKBR_ValueChanged);
            // 
            // UcKant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtKBR);
            this.Controls.Add(this.txtKBL);
            this.Controls.Add(this.txtKLB);
            this.Controls.Add(this.txtKLT);
            this.Controls.Add(this.txtKRB);
            this.Controls.Add(this.txtKRT);
            this.Controls.Add(this.txtKTR);
            this.Controls.Add(this.txtKTL);
            this.DoubleBuffered = true;
            this.Name = "UcKant";
            this.Size = new System.Drawing.Size(612, 240);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcKant_Paint);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UcKant_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.txtKTL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKTR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKRT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKRB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKLT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKLB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKBL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtKBR)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.NumericUpDown txtKTL;
        private System.Windows.Forms.NumericUpDown txtKTR;
        private System.Windows.Forms.NumericUpDown txtKRT;
        private System.Windows.Forms.NumericUpDown txtKRB;
        private System.Windows.Forms.NumericUpDown txtKLT;
        private System.Windows.Forms.NumericUpDown txtKLB;
        private System.Windows.Forms.NumericUpDown txtKBL;
        private System.Windows.Forms.NumericUpDown txtKBR;
    }
}
