namespace FENDATIX.FlexiRoof.RF_EF
{
    partial class Frm_RF_EF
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_RF_EF));
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ucFrame1 = new FENDATIX.FlexiRoof.RF_EF.UCFrame();
            this.ucCell1 = new FENDATIX.FlexiRoof.RF_EF.UCCell();
            this.ucListNumber1 = new FENDATIX.FlexiRoof.RF_EF.UCListNumber();
            this.panelDvView = new System.Windows.Forms.Panel();
            this.dvView1 = new FENDATIX.FlexiRoof.DvxControls.Components.DvView();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.btnHelp);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 584);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(590, 36);
            this.panel1.TabIndex = 1;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(37, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(118, 26);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // btnHelp
            // 
            this.btnHelp.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.Location = new System.Drawing.Point(5, 5);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(32, 26);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOk
            // 
            this.btnOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnOk.Location = new System.Drawing.Point(427, 5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 26);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(502, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(8, 26);
            this.panel2.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(510, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 192F));
            this.tableLayoutPanel1.Controls.Add(this.ucFrame1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ucCell1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ucListNumber1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panelDvView, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(590, 584);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // ucFrame1
            // 
            this.ucFrame1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFrame1.Location = new System.Drawing.Point(8, 416);
            this.ucFrame1.MinHeight = 0D;
            this.ucFrame1.MinWidth = 0D;
            this.ucFrame1.Name = "ucFrame1";
            this.tableLayoutPanel1.SetRowSpan(this.ucFrame1, 2);
            this.ucFrame1.Size = new System.Drawing.Size(382, 160);
            this.ucFrame1.TabIndex = 1;
            this.ucFrame1.MinValuesChanged += new System.EventHandler(this.ucFrame1_MinValuesChanged);
            // 
            // ucCell1
            // 
            this.ucCell1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucCell1.height = 0D;
            this.ucCell1.Location = new System.Drawing.Point(396, 416);
            this.ucCell1.Name = "ucCell1";
            this.ucCell1.Size = new System.Drawing.Size(186, 80);
            this.ucCell1.TabIndex = 2;
            this.ucCell1.width = 0D;
            this.ucCell1.CheckedChanded += new System.EventHandler(this.ucCell1_CheckedChanded);
            // 
            // ucListNumber1
            // 
            this.ucListNumber1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucListNumber1.Location = new System.Drawing.Point(396, 502);
            this.ucListNumber1.Name = "ucListNumber1";
            this.ucListNumber1.Size = new System.Drawing.Size(186, 74);
            this.ucListNumber1.TabIndex = 3;
            this.ucListNumber1.CheckedChanged += new System.EventHandler(this.ucListNumber1_CheckedChanged);
            // 
            // panelDvView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panelDvView, 2);
            this.panelDvView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDvView.Location = new System.Drawing.Point(8, 8);
            this.panelDvView.Name = "panelDvView";
            this.panelDvView.Size = new System.Drawing.Size(574, 402);
            this.panelDvView.TabIndex = 0;
            // 
            // dvView1
            // 
            this.dvView1.AllowClick = true;
            this.dvView1.AllowContextMenu = true;
            this.dvView1.AllowPan = false;
            this.dvView1.AllowZoom = false;
            this.dvView1.AutoFit = false;
            this.dvView1.BackColor = System.Drawing.Color.Black;
            this.dvView1.Base = null;
            this.dvView1.DHeight = 0F;
            this.dvView1.DimArrowOutsideLimit = 0F;
            this.dvView1.DimArrowSize = 0F;
            this.dvView1.DimExtLineColor = System.Drawing.Color.Empty;
            this.dvView1.DimFontName = null;
            this.dvView1.DimLineColor = System.Drawing.Color.Empty;
            this.dvView1.DimRefOverlap = 0F;
            this.dvView1.DimTextColor = System.Drawing.Color.Empty;
            this.dvView1.DimTextGap = 0F;
            this.dvView1.DimTextSize = 0F;
            this.dvView1.DWidth = 0F;
            this.dvView1.EditHighlightColor = System.Drawing.Color.Empty;
            this.dvView1.Location = new System.Drawing.Point(0, 0);
            this.dvView1.MirrorY = false;
            this.dvView1.Name = "dvView1";
            this.dvView1.Properties = null;
            this.dvView1.ShowClickableAreas = false;
            this.dvView1.ShowDims = true;
            this.dvView1.Size = new System.Drawing.Size(189, 129);
            this.dvView1.TabIndex = 0;
            this.dvView1.ToolTipText = null;
            // 
            // Frm_RF_EF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(590, 620);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_RF_EF";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Empty Frame Batch Setup";
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UCFrame ucFrame1;
        private UCCell ucCell1;
        private UCListNumber ucListNumber1;
        private System.Windows.Forms.Panel panelDvView;
        private FENDATIX.FlexiRoof.DvxControls.Components.DvView dvView1;
    }
}
