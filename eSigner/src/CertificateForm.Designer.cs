namespace eSigner
{
    partial class CertificateForm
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
            this.gCertificates = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lLevel = new System.Windows.Forms.Label();
            this.cbLevel = new System.Windows.Forms.ComboBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gCertificates)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gCertificates
            // 
            this.gCertificates.AllowUserToAddRows = false;
            this.gCertificates.AllowUserToDeleteRows = false;
            this.gCertificates.AllowUserToResizeRows = false;
            this.gCertificates.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gCertificates.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gCertificates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gCertificates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gCertificates.Location = new System.Drawing.Point(0, 0);
            this.gCertificates.MultiSelect = false;
            this.gCertificates.Name = "gCertificates";
            this.gCertificates.ReadOnly = true;
            this.gCertificates.RowHeadersVisible = false;
            this.gCertificates.RowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.gCertificates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gCertificates.Size = new System.Drawing.Size(718, 317);
            this.gCertificates.TabIndex = 0;
            this.gCertificates.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gCertificates_CellDoubleClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lLevel);
            this.panel1.Controls.Add(this.cbLevel);
            this.panel1.Controls.Add(this.bOK);
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 317);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(718, 50);
            this.panel1.TabIndex = 1;
            // 
            // lLevel
            // 
            this.lLevel.AutoSize = true;
            this.lLevel.Location = new System.Drawing.Point(10, 18);
            this.lLevel.Name = "lLevel";
            this.lLevel.Size = new System.Drawing.Size(70, 13);
            this.lLevel.TabIndex = 0;
            this.lLevel.Text = "İmzanın növü";
            // 
            // cbLevel
            // 
            this.cbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLevel.Location = new System.Drawing.Point(100, 14);
            this.cbLevel.Name = "cbLevel";
            this.cbLevel.Size = new System.Drawing.Size(260, 21);
            this.cbLevel.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bOK.Location = new System.Drawing.Point(500, 13);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(100, 25);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bCancel.Location = new System.Drawing.Point(607, 13);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(100, 25);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "İmtina";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // CertificateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(718, 367);
            this.Controls.Add(this.gCertificates);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "CertificateForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sertifikatlar";
            ((System.ComponentModel.ISupportInitialize)(this.gCertificates)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gCertificates;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lLevel;
        private System.Windows.Forms.ComboBox cbLevel;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}
