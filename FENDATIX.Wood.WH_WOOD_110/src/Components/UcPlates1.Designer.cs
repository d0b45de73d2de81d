namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    partial class UcPlates1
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
            this.txtPlORL = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.txtPlORL)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPlORL
            // 
            this.txtPlORL.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.txtPlORL.Location = new System.Drawing.Point(277, 55);
            this.txtPlORL.Maximum = new decimal(new int[] {
            2000,
            0,
            0,
            0});
            this.txtPlORL.Minimum = new decimal(new int[] {
            2000,
            0,
            0,
            -2147483648});
            this.txtPlORL.Name = "txtPlORL";
            this.txtPlORL.Size = new System.Drawing.Size(57, 20);
            this.txtPlORL.TabIndex = 0;
            this.txtPlORL.Visible = false;
            this.txtPlORL.ValueChanged += new System.EventHandler(this.txtPlORL_ValueChanged);
            // 
            // UcPlates1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtPlORL);
            this.DoubleBuffered = true;
            this.Name = "UcPlates1";
            this.Size = new System.Drawing.Size(493, 137);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcPlates1_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.txtPlORL)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.NumericUpDown txtPlORL;
    }
}
