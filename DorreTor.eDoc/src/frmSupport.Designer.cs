namespace DorreTor.eDoc
{
    partial class frmSupport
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
            this.lblSupportTop = new System.Windows.Forms.Label();
            this.lblCorporate = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblInfoPhone = new System.Windows.Forms.Label();
            this.lblWeb = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSupportTop
            // 
            this.lblSupportTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSupportTop.Location = new System.Drawing.Point(12, 12);
            this.lblSupportTop.Name = "lblSupportTop";
            this.lblSupportTop.Size = new System.Drawing.Size(356, 40);
            this.lblSupportTop.TabIndex = 0;
            this.lblSupportTop.Text = "Contact technical support:";
            // 
            // lblCorporate
            // 
            this.lblCorporate.Location = new System.Drawing.Point(12, 58);
            this.lblCorporate.Name = "lblCorporate";
            this.lblCorporate.Size = new System.Drawing.Size(356, 18);
            this.lblCorporate.TabIndex = 1;
            this.lblCorporate.Text = "Company";
            // 
            // lblPhone
            // 
            this.lblPhone.Location = new System.Drawing.Point(120, 82);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(248, 18);
            this.lblPhone.TabIndex = 2;
            this.lblPhone.Text = "+000 000 0000";
            // 
            // lblInfoPhone
            // 
            this.lblInfoPhone.Location = new System.Drawing.Point(12, 82);
            this.lblInfoPhone.Name = "lblInfoPhone";
            this.lblInfoPhone.Size = new System.Drawing.Size(100, 18);
            this.lblInfoPhone.TabIndex = 3;
            this.lblInfoPhone.Text = "Phone:";
            // 
            // lblWeb
            // 
            this.lblWeb.Location = new System.Drawing.Point(12, 106);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new System.Drawing.Size(356, 18);
            this.lblWeb.TabIndex = 4;
            this.lblWeb.Text = "www.example.com";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(293, 136);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 5;
            this.btnOk.Text = "OK";
            // 
            // frmSupport
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(380, 171);
            this.Controls.Add(this.lblSupportTop);
            this.Controls.Add(this.lblCorporate);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.lblInfoPhone);
            this.Controls.Add(this.lblWeb);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSupport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Technical support";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblSupportTop;
        private System.Windows.Forms.Label lblCorporate;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblInfoPhone;
        private System.Windows.Forms.Label lblWeb;
        private System.Windows.Forms.Button btnOk;
    }
}
