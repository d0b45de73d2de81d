namespace FENDATIX.FlexiRoof.rf_fp_Batch
{
    partial class Frm_rf_fp_Batch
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_rf_fp_Batch));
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
            this.ucDraw1 = new UCDraw();
            this.previewpanel = new System.Windows.Forms.TableLayoutPanel();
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
            this.panel1.Location = new System.Drawing.Point(0, 609);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(583, 36);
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
            this.btnOk.Location = new System.Drawing.Point(420, 5);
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
            this.panel2.Location = new System.Drawing.Point(495, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(8, 26);
            this.panel2.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(503, 5);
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
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 188F));
            this.tableLayoutPanel1.Controls.Add(this.ucFrame1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ucCell1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ucListNumber1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ucDraw1, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 386);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(583, 223);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // ucFrame1
            // 
            this.ucFrame1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucFrame1.Location = new System.Drawing.Point(8, 8);
            this.ucFrame1.MinHeight = 0D;
            this.ucFrame1.MinWidth = 0D;
            this.ucFrame1.Name = "ucFrame1";
            this.tableLayoutPanel1.SetRowSpan(this.ucFrame1, 2);
            this.ucFrame1.Size = new System.Drawing.Size(379, 160);
            this.ucFrame1.TabIndex = 4;
            this.ucFrame1.MinValuesChanged += new System.EventHandler(this.ucFrame1_MinValuesChanged);
            // 
            // ucCell1
            // 
            this.ucCell1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucCell1.height = 0D;
            this.ucCell1.Location = new System.Drawing.Point(393, 8);
            this.ucCell1.Name = "ucCell1";
            this.ucCell1.Size = new System.Drawing.Size(182, 78);
            this.ucCell1.TabIndex = 5;
            this.ucCell1.width = 0D;
            this.ucCell1.CheckedChanded += new System.EventHandler(this.ucCell1_CheckedChanded);
            // 
            // ucListNumber1
            // 
            this.ucListNumber1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucListNumber1.Location = new System.Drawing.Point(393, 92);
            this.ucListNumber1.Name = "ucListNumber1";
            this.ucListNumber1.Size = new System.Drawing.Size(182, 76);
            this.ucListNumber1.TabIndex = 6;
            this.ucListNumber1.CheckedChanged += new System.EventHandler(this.ucListNumber1_CheckedChanged);
            this.ucListNumber1.Load += new System.EventHandler(this.ucListNumber1_Load);
            // 
            // ucDraw1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ucDraw1, 2);
            this.ucDraw1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucDraw1.Location = new System.Drawing.Point(8, 174);
            this.ucDraw1.Name = "ucDraw1";
            this.ucDraw1.Size = new System.Drawing.Size(567, 50);
            this.ucDraw1.TabIndex = 7;
            this.ucDraw1.Load += new System.EventHandler(this.ucDraw1_Load);
            // 
            // previewpanel
            // 
            this.previewpanel.ColumnCount = 3;
            this.previewpanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.previewpanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.previewpanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.previewpanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewpanel.Location = new System.Drawing.Point(0, 0);
            this.previewpanel.Name = "previewpanel";
            this.previewpanel.RowCount = 1;
            this.previewpanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.previewpanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 386F));
            this.previewpanel.Size = new System.Drawing.Size(583, 386);
            this.previewpanel.TabIndex = 4;
            // 
            // Frm_rf_fp_Batch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(583, 645);
            this.ControlBox = false;
            this.Controls.Add(this.previewpanel);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm_rf_fp_Batch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Roof Flat Panel Batch Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm_rf_fp_Batch_FormClosing);
            this.Load += new System.EventHandler(this.Frm_rf_fp_Batch_Load);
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
        private FENDATIX.FlexiRoof.RF_EF.UCFrame ucFrame1;
        private FENDATIX.FlexiRoof.RF_EF.UCCell ucCell1;
        private FENDATIX.FlexiRoof.RF_EF.UCListNumber ucListNumber1;
        private UCDraw ucDraw1;
        private System.Windows.Forms.TableLayoutPanel previewpanel;
    }
}
