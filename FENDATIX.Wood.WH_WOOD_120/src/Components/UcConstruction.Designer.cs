namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    partial class UcConstruction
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtTopLintelCount = new System.Windows.Forms.NumericUpDown();
            this.txtBottomLintelCount = new System.Windows.Forms.NumericUpDown();
            this.txtDetDescT = new System.Windows.Forms.TextBox();
            this.txtDetDescB = new System.Windows.Forms.TextBox();
            this.txtDetDescR = new System.Windows.Forms.TextBox();
            this.txtDetDescL = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtTopLintelCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBottomLintelCount)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTopLintelCount
            // 
            this.txtTopLintelCount.Location = new System.Drawing.Point(227, 71);
            this.txtTopLintelCount.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtTopLintelCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtTopLintelCount.Name = "txtTopLintelCount";
            this.txtTopLintelCount.Size = new System.Drawing.Size(50, 20);
            this.txtTopLintelCount.TabIndex = 0;
            this.txtTopLintelCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtBottomLintelCount
            // 
            this.txtBottomLintelCount.Location = new System.Drawing.Point(227, 238);
            this.txtBottomLintelCount.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.txtBottomLintelCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtBottomLintelCount.Name = "txtBottomLintelCount";
            this.txtBottomLintelCount.Size = new System.Drawing.Size(50, 20);
            this.txtBottomLintelCount.TabIndex = 4;
            this.txtBottomLintelCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtDetDescT
            // 
            this.txtDetDescT.Location = new System.Drawing.Point(324, 71);
            this.txtDetDescT.Name = "txtDetDescT";
            this.txtDetDescT.Size = new System.Drawing.Size(32, 20);
            this.txtDetDescT.TabIndex = 1;
            // 
            // txtDetDescB
            // 
            this.txtDetDescB.Location = new System.Drawing.Point(324, 237);
            this.txtDetDescB.Name = "txtDetDescB";
            this.txtDetDescB.Size = new System.Drawing.Size(32, 20);
            this.txtDetDescB.TabIndex = 5;
            // 
            // txtDetDescR
            // 
            this.txtDetDescR.Location = new System.Drawing.Point(435, 153);
            this.txtDetDescR.Name = "txtDetDescR";
            this.txtDetDescR.Size = new System.Drawing.Size(32, 20);
            this.txtDetDescR.TabIndex = 3;
            // 
            // txtDetDescL
            // 
            this.txtDetDescL.Location = new System.Drawing.Point(108, 153);
            this.txtDetDescL.Name = "txtDetDescL";
            this.txtDetDescL.Size = new System.Drawing.Size(32, 20);
            this.txtDetDescL.TabIndex = 2;
            // 
            // UcConstruction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtDetDescL);
            this.Controls.Add(this.txtDetDescR);
            this.Controls.Add(this.txtDetDescB);
            this.Controls.Add(this.txtDetDescT);
            this.Controls.Add(this.txtBottomLintelCount);
            this.Controls.Add(this.txtTopLintelCount);
            this.DoubleBuffered = true;
            this.Name = "UcConstruction";
            this.Size = new System.Drawing.Size(554, 405);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcConstruction_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UcConstruction_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UcConstruction_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.txtTopLintelCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBottomLintelCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown txtTopLintelCount;
        private System.Windows.Forms.NumericUpDown txtBottomLintelCount;
        private System.Windows.Forms.TextBox txtDetDescT;
        private System.Windows.Forms.TextBox txtDetDescB;
        private System.Windows.Forms.TextBox txtDetDescR;
        private System.Windows.Forms.TextBox txtDetDescL;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
