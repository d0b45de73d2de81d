namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    partial class UcRotate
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
            this.SuspendLayout();
            // 
            // UcRotate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UcRotate";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcRotate_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
