namespace FENDATIX.Wood.WH_WOOD_120.Components
{
    partial class UcKantstukken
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.ucKant1 = new UcKant();
            this.ucSideR = new UcSide();
            this.ucSideT = new UcSide();
            this.ucSideL = new UcSide();
            this.ucSideB = new UcSide();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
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
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 4, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(479, 27);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(98, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 27);
            this.label1.TabIndex = 0;
            this.label1.Text = "Mat. Type";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(288, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 27);
            this.label2.TabIndex = 1;
            this.label2.Text = "Section/Depth";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(383, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(93, 27);
            this.label3.TabIndex = 2;
            this.label3.Text = "Code";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.InsetDouble;
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.ucSideR, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.ucSideT, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.ucSideL, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ucSideB, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 27);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 5;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(479, 275);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // ucKant1
            // 
            this.ucKant1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ucKant1.Location = new System.Drawing.Point(0, 302);
            this.ucKant1.Name = "ucKant1";
            this.ucKant1.Size = new System.Drawing.Size(479, 220);
            this.ucKant1.TabIndex = 5;
            // 
            // ucSideR
            // 
            this.ucSideR.Act = "R";
            this.ucSideR.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSideR.Location = new System.Drawing.Point(6, 210);
            this.ucSideR.Name = "ucSideR";
            this.ucSideR.Side = "Right";
            this.ucSideR.Size = new System.Drawing.Size(467, 59);
            this.ucSideR.TabIndex = 4;
            // 
            // ucSideT
            // 
            this.ucSideT.Act = "T";
            this.ucSideT.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSideT.Location = new System.Drawing.Point(6, 74);
            this.ucSideT.Name = "ucSideT";
            this.ucSideT.Side = "Top";
            this.ucSideT.Size = new System.Drawing.Size(467, 59);
            this.ucSideT.TabIndex = 2;
            // 
            // ucSideL
            // 
            this.ucSideL.Act = "L";
            this.ucSideL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSideL.Location = new System.Drawing.Point(6, 6);
            this.ucSideL.Name = "ucSideL";
            this.ucSideL.Side = "Left";
            this.ucSideL.Size = new System.Drawing.Size(467, 59);
            this.ucSideL.TabIndex = 1;
            // 
            // ucSideB
            // 
            this.ucSideB.Act = "B";
            this.ucSideB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSideB.Location = new System.Drawing.Point(6, 142);
            this.ucSideB.Name = "ucSideB";
            this.ucSideB.Side = "Bottom";
            this.ucSideB.Size = new System.Drawing.Size(467, 59);
            this.ucSideB.TabIndex = 3;
            // 
            // UcKantstukken
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucKant1);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UcKantstukken";
            this.Size = new System.Drawing.Size(479, 676);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private UcSide ucSideL;
        private UcSide ucSideT;
        private UcSide ucSideB;
        private UcSide ucSideR;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private UcKant ucKant1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    }
}
