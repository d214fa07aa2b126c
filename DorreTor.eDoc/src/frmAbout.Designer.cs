namespace DorreTor.eDoc
{
    partial class frmAbout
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
            this.lblAppDescription = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblLastUpdate = new System.Windows.Forms.Label();
            this.linkLicenseAgreement = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAppDescription
            // 
            this.lblAppDescription.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAppDescription.Location = new System.Drawing.Point(12, 12);
            this.lblAppDescription.Name = "lblAppDescription";
            this.lblAppDescription.Size = new System.Drawing.Size(336, 36);
            this.lblAppDescription.TabIndex = 0;
            this.lblAppDescription.Text = "{0}, version {1}";
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(12, 52);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(336, 30);
            this.lblCopyright.TabIndex = 1;
            this.lblCopyright.Text = "{0}";
            // 
            // lblLastUpdate
            // 
            this.lblLastUpdate.Location = new System.Drawing.Point(12, 86);
            this.lblLastUpdate.Name = "lblLastUpdate";
            this.lblLastUpdate.Size = new System.Drawing.Size(336, 18);
            this.lblLastUpdate.TabIndex = 2;
            this.lblLastUpdate.Text = "Last update: {0}";
            // 
            // linkLicenseAgreement
            // 
            this.linkLicenseAgreement.AutoSize = true;
            this.linkLicenseAgreement.Location = new System.Drawing.Point(12, 112);
            this.linkLicenseAgreement.Name = "linkLicenseAgreement";
            this.linkLicenseAgreement.TabIndex = 3;
            this.linkLicenseAgreement.TabStop = true;
            this.linkLicenseAgreement.Text = "License agreement";
            this.linkLicenseAgreement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLicenseAgreement_LinkClicked);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(273, 140);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            // 
            // frmAbout
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(360, 175);
            this.Controls.Add(this.lblAppDescription);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblLastUpdate);
            this.Controls.Add(this.linkLicenseAgreement);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About {0}";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblAppDescription;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblLastUpdate;
        private System.Windows.Forms.LinkLabel linkLicenseAgreement;
        private System.Windows.Forms.Button btnOk;
    }
}
