namespace Updater
{
    partial class LicenceStatus
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLicStatus = new System.Windows.Forms.Label();
            this.picLicStatus = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLicStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLicStatus
            // 
            this.lblLicStatus.AutoSize = true;
            this.lblLicStatus.Location = new System.Drawing.Point(32, 9);
            this.lblLicStatus.Name = "lblLicStatus";
            this.lblLicStatus.Size = new System.Drawing.Size(35, 13);
            this.lblLicStatus.TabIndex = 0;
            this.lblLicStatus.Text = "label1";
            // 
            // picLicStatus
            // 
            this.picLicStatus.Location = new System.Drawing.Point(4, 4);
            this.picLicStatus.Name = "picLicStatus";
            this.picLicStatus.Size = new System.Drawing.Size(22, 22);
            this.picLicStatus.TabIndex = 1;
            this.picLicStatus.TabStop = false;
            // 
            // LicenceStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picLicStatus);
            this.Controls.Add(this.lblLicStatus);
            this.Name = "LicenceStatus";
            this.Size = new System.Drawing.Size(211, 30);
            this.Load += new System.EventHandler(this.LicenceStatus_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLicStatus)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblLicStatus;
        private System.Windows.Forms.PictureBox picLicStatus;
    }
}
