namespace eSigner
{
    partial class ProtocolForm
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
            this.gProtocol = new System.Windows.Forms.DataGridView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lQuestion = new System.Windows.Forms.Label();
            this.bYes = new System.Windows.Forms.Button();
            this.bNo = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gProtocol)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gProtocol
            // 
            this.gProtocol.AllowUserToAddRows = false;
            this.gProtocol.AllowUserToDeleteRows = false;
            this.gProtocol.AllowUserToResizeRows = false;
            this.gProtocol.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gProtocol.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gProtocol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gProtocol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gProtocol.Location = new System.Drawing.Point(0, 0);
            this.gProtocol.MultiSelect = false;
            this.gProtocol.Name = "gProtocol";
            this.gProtocol.ReadOnly = true;
            this.gProtocol.RowHeadersVisible = false;
            this.gProtocol.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gProtocol.Size = new System.Drawing.Size(618, 270);
            this.gProtocol.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lQuestion);
            this.panel1.Controls.Add(this.bYes);
            this.panel1.Controls.Add(this.bNo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 270);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 80);
            this.panel1.TabIndex = 1;
            // 
            // lQuestion
            // 
            this.lQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lQuestion.Location = new System.Drawing.Point(10, 8);
            this.lQuestion.Name = "lQuestion";
            this.lQuestion.Size = new System.Drawing.Size(598, 30);
            this.lQuestion.TabIndex = 0;
            // 
            // bYes
            // 
            this.bYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.bYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bYes.Location = new System.Drawing.Point(400, 45);
            this.bYes.Name = "bYes";
            this.bYes.Size = new System.Drawing.Size(100, 25);
            this.bYes.TabIndex = 1;
            this.bYes.Text = "Bəli";
            this.bYes.UseVisualStyleBackColor = true;
            // 
            // bNo
            // 
            this.bNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.bNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bNo.Location = new System.Drawing.Point(507, 45);
            this.bNo.Name = "bNo";
            this.bNo.Size = new System.Drawing.Size(100, 25);
            this.bNo.TabIndex = 2;
            this.bNo.Text = "Xeyr";
            this.bNo.UseVisualStyleBackColor = true;
            // 
            // ProtocolForm
            // 
            this.AcceptButton = this.bNo;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bNo;
            this.ClientSize = new System.Drawing.Size(618, 350);
            this.Controls.Add(this.gProtocol);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "ProtocolForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Xətalar protokolu";
            ((System.ComponentModel.ISupportInitialize)(this.gProtocol)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView gProtocol;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lQuestion;
        private System.Windows.Forms.Button bYes;
        private System.Windows.Forms.Button bNo;
    }
}
