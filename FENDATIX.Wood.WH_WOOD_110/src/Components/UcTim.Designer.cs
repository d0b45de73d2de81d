namespace FENDATIX.Wood.WH_WOOD_110.Components
{
    partial class UcTim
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
            this.timTimbering = new System.Windows.Forms.Timer(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.optOrtho = new System.Windows.Forms.RadioButton();
            this.optShaped = new System.Windows.Forms.RadioButton();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // timTimbering
            // 
            this.timTimbering.Tick += new System.EventHandler(this.timTimbering_Tick);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.optOrtho);
            this.groupBox3.Controls.Add(this.optShaped);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(77, 81);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Ends";
            // 
            // optOrtho
            // 
            this.optOrtho.Location = new System.Drawing.Point(6, 49);
            this.optOrtho.Name = "optOrtho";
            this.optOrtho.Size = new System.Drawing.Size(63, 24);
            this.optOrtho.TabIndex = 1;
            this.optOrtho.Text = "Ortho";
            this.optOrtho.UseVisualStyleBackColor = true;
            this.optOrtho.CheckedChanged += new System.EventHandler(this.optOrtho_CheckedChanged);
            // 
            // optShaped
            // 
            this.optShaped.Checked = true;
            this.optShaped.Location = new System.Drawing.Point(6, 19);
            this.optShaped.Name = "optShaped";
            this.optShaped.Size = new System.Drawing.Size(63, 24);
            this.optShaped.TabIndex = 0;
            this.optShaped.TabStop = true;
            this.optShaped.Text = "Shaped";
            this.optShaped.UseVisualStyleBackColor = true;
            this.optShaped.CheckedChanged += new System.EventHandler(this.optShaped_CheckedChanged);
            // 
            // UcTim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.DoubleBuffered = true;
            this.Name = "UcTim";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.UcTim_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UcTim_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.UcTim_MouseUp);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timTimbering;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton optOrtho;
        private System.Windows.Forms.RadioButton optShaped;
    }
}
