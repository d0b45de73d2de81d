namespace FENDATIX.Wood.WH_WOOD_910
{
    partial class UcTimberSetup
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnSetGlob = new System.Windows.Forms.Button();
            this.btnSect = new System.Windows.Forms.Button();
            this.btnArtNr = new System.Windows.Forms.Button();
            this.btnCode = new System.Windows.Forms.Button();
            this.cboSect = new System.Windows.Forms.ComboBox();
            this.cboArtNr = new System.Windows.Forms.ComboBox();
            this.cboCode = new System.Windows.Forms.ComboBox();
            this.btnNewSect = new System.Windows.Forms.Button();
            this.btnNewArtNr = new System.Windows.Forms.Button();
            this.btnNewCode = new System.Windows.Forms.Button();
            this.ucTimber1 = new FENDATIX.Wood.WH_WOOD_910.UcTimber();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.btnSetGlob, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnSect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnArtNr, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnCode, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cboSect, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.cboArtNr, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cboCode, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.btnNewSect, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnNewArtNr, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.btnNewCode, 2, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 172);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 109);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // btnSetGlob
            // 
            this.btnSetGlob.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSetGlob.Location = new System.Drawing.Point(74, 7);
            this.btnSetGlob.Margin = new System.Windows.Forms.Padding(2);
            this.btnSetGlob.Name = "btnSetGlob";
            this.btnSetGlob.Size = new System.Drawing.Size(92, 22);
            this.btnSetGlob.TabIndex = 0;
            this.btnSetGlob.Text = "Set all to global";
            this.btnSetGlob.UseVisualStyleBackColor = true;
            this.btnSetGlob.Click += new System.EventHandler(this.btnSetGlob_Click);
            // 
            // btnSect
            // 
            this.btnSect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnSect.Location = new System.Drawing.Point(2, 33);
            this.btnSect.Margin = new System.Windows.Forms.Padding(2);
            this.btnSect.Name = "btnSect";
            this.btnSect.Size = new System.Drawing.Size(68, 22);
            this.btnSect.TabIndex = 1;
            this.btnSect.Text = "Section";
            this.btnSect.UseVisualStyleBackColor = true;
            this.btnSect.Click += new System.EventHandler(this.btnSect_Click);
            // 
            // btnArtNr
            // 
            this.btnArtNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnArtNr.Location = new System.Drawing.Point(2, 59);
            this.btnArtNr.Margin = new System.Windows.Forms.Padding(2);
            this.btnArtNr.Name = "btnArtNr";
            this.btnArtNr.Size = new System.Drawing.Size(68, 22);
            this.btnArtNr.TabIndex = 2;
            this.btnArtNr.Text = "Art_nr";
            this.btnArtNr.UseVisualStyleBackColor = true;
            this.btnArtNr.Click += new System.EventHandler(this.btnArtNr_Click);
            // 
            // btnCode
            // 
            this.btnCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCode.Location = new System.Drawing.Point(2, 85);
            this.btnCode.Margin = new System.Windows.Forms.Padding(2);
            this.btnCode.Name = "btnCode";
            this.btnCode.Size = new System.Drawing.Size(68, 22);
            this.btnCode.TabIndex = 3;
            this.btnCode.Text = "Code";
            this.btnCode.UseVisualStyleBackColor = true;
            this.btnCode.Click += new System.EventHandler(this.btnCode_Click);
            // 
            // cboSect
            // 
            this.cboSect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboSect.FormattingEnabled = true;
            this.cboSect.Location = new System.Drawing.Point(75, 34);
            this.cboSect.Name = "cboSect";
            this.cboSect.Size = new System.Drawing.Size(90, 21);
            this.cboSect.TabIndex = 4;
            this.cboSect.Validating += new System.ComponentModel.CancelEventHandler(this.cboSect_Validating);
            // 
            // cboArtNr
            // 
            this.cboArtNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboArtNr.FormattingEnabled = true;
            this.cboArtNr.Location = new System.Drawing.Point(75, 60);
            this.cboArtNr.Name = "cboArtNr";
            this.cboArtNr.Size = new System.Drawing.Size(90, 21);
            this.cboArtNr.TabIndex = 5;
            this.cboArtNr.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboArtNr_KeyUp);
            // 
            // cboCode
            // 
            this.cboCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboCode.FormattingEnabled = true;
            this.cboCode.Location = new System.Drawing.Point(75, 86);
            this.cboCode.Name = "cboCode";
            this.cboCode.Size = new System.Drawing.Size(90, 21);
            this.cboCode.TabIndex = 6;
            // 
            // btnNewSect
            // 
            this.btnNewSect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNewSect.Location = new System.Drawing.Point(170, 33);
            this.btnNewSect.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewSect.Name = "btnNewSect";
            this.btnNewSect.Size = new System.Drawing.Size(68, 22);
            this.btnNewSect.TabIndex = 7;
            this.btnNewSect.Text = "New ...";
            this.btnNewSect.UseVisualStyleBackColor = true;
            this.btnNewSect.Visible = false;
            // 
            // btnNewArtNr
            // 
            this.btnNewArtNr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNewArtNr.Location = new System.Drawing.Point(170, 59);
            this.btnNewArtNr.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewArtNr.Name = "btnNewArtNr";
            this.btnNewArtNr.Size = new System.Drawing.Size(68, 22);
            this.btnNewArtNr.TabIndex = 8;
            this.btnNewArtNr.Text = "New ...";
            this.btnNewArtNr.UseVisualStyleBackColor = true;
            this.btnNewArtNr.Visible = false;
            // 
            // btnNewCode
            // 
            this.btnNewCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnNewCode.Location = new System.Drawing.Point(170, 85);
            this.btnNewCode.Margin = new System.Windows.Forms.Padding(2);
            this.btnNewCode.Name = "btnNewCode";
            this.btnNewCode.Size = new System.Drawing.Size(68, 22);
            this.btnNewCode.TabIndex = 9;
            this.btnNewCode.Text = "New ...";
            this.btnNewCode.UseVisualStyleBackColor = true;
            this.btnNewCode.Visible = false;
            // 
            // ucTimber1
            // 
            this.ucTimber1.BackColor = System.Drawing.Color.Black;
            this.ucTimber1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucTimber1.Flat = "SIDE";
            this.ucTimber1.Location = new System.Drawing.Point(0, 0);
            this.ucTimber1.Name = "ucTimber1";
            this.ucTimber1.Proc = 0D;
            this.ucTimber1.Size = new System.Drawing.Size(240, 172);
            this.ucTimber1.TabIndex = 0;
            this.ucTimber1.Click += new System.EventHandler(this.ucTimber1_Click);
            this.ucTimber1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ucTimber1_MouseUp);
            // 
            // UcTimberSetup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.ucTimber1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(240, 281);
            this.Name = "UcTimberSetup";
            this.Size = new System.Drawing.Size(240, 281);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UcTimber ucTimber1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnSetGlob;
        private System.Windows.Forms.Button btnSect;
        private System.Windows.Forms.Button btnArtNr;
        private System.Windows.Forms.Button btnCode;
        private System.Windows.Forms.ComboBox cboSect;
        private System.Windows.Forms.ComboBox cboArtNr;
        private System.Windows.Forms.ComboBox cboCode;
        private System.Windows.Forms.Button btnNewSect;
        private System.Windows.Forms.Button btnNewArtNr;
        private System.Windows.Forms.Button btnNewCode;
    }
}
