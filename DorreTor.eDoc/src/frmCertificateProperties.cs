/*
 * Shows the properties of a single X509Certificate2 in a two-tab dialog. The constructor only
 * stores the certificate. On Load it is wrapped in a CertificateInfoView and localized into a
 * LocalizedCertificate. That object's purposes, subject, issuer and validity dates fill the
 * General tab, and its attributes fill the Details list. Each list row carries its full multi-line
 * text in its Tag, and the selection handler copies that text into the lower read-only box.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using DorreTor.Certificates.CertificateInfoView;

namespace DorreTor.eDoc
{
    public class frmCertificateProperties : Form
    {
        //===========================================================
        #region [ Private variables ]

        private X509Certificate2 m_Certificate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabControl tabCetificate;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabDetails;
        private System.Windows.Forms.Panel pnlCertificateInfo;
        private System.Windows.Forms.PictureBox picCertificate;
        private System.Windows.Forms.Label lblPurposes;
        private System.Windows.Forms.RichTextBox rtbPurposes;
        private System.Windows.Forms.Label lblValidFrom;
        private System.Windows.Forms.Label lblIssuedBy;
        private System.Windows.Forms.Label lblIssuedTo;
        private System.Windows.Forms.RichTextBox rtbIssuedTo;
        private System.Windows.Forms.RichTextBox rtbIssuedBy;
        private System.Windows.Forms.ListView lvwProperties;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RichTextBox rtbValidTo;
        private System.Windows.Forms.RichTextBox rtbValidFrom;
        private System.Windows.Forms.Label lblValidTo;
        private System.Windows.Forms.ImageList imgProperties;
        private System.Windows.Forms.RichTextBox rtbPropertyFull;
        
        /// <summary>
        /// Owns imgProperties, which is created with it as its container, so Dispose releases that
        /// image list through this field.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        //===========================================================
        #region [ Constructors ]

        public frmCertificateProperties(X509Certificate2 certificate)
        {
            // Must run before localization so the controls that Util.LocalizeForm receives already
            // exist.
            InitializeComponent();
            Util.LocalizeForm(this);
            // The certificate is only read in the Load handler, so a certificate passed here
            // appears when the form is first loaded, not earlier.
            m_Certificate = certificate;
        }
        #endregion

        //===========================================================
        #region [ Form Events ]

        private void frmCertificateProperties_Load(object sender, EventArgs e)
        {
            // With a null certificate nothing is filled, and the designer placeholder texts such
            // as "dd/mm/yyyy" stay visible.
            if (m_Certificate != null)
            {
                DorreTor.Certificates.CertificateInfoView.CertificateInfoView certificateView =
                    new DorreTor.Certificates.CertificateInfoView.CertificateInfoView(m_Certificate);

                LocalizedCertificate certificate = certificateView.ApplyLocalization();

                ShowPurposes(certificate.Purposes);
                ShowValue(certificate.SubjectName, lblIssuedTo, rtbIssuedTo);
                ShowValue(certificate.IssuerName, lblIssuedBy, rtbIssuedBy);
                ShowValue(certificate.ValidFrom, lblValidFrom, rtbValidFrom);
                ShowValue(certificate.ValidTo, lblValidTo, rtbValidTo);

                // Items are appended without clearing the list, which relies on Load running once
                // per form instance.
                ShowDetails(certificate);
            }
        }

        private void ShowPurposes(LocalizedAttribute attribute)
        {
            // Unlike ShowValue, this does not check for null, so a certificate without a Purposes
            // attribute would throw here.
            lblPurposes.Text = attribute.Name + ":";
            rtbPurposes.Clear();
            
            foreach (string purpose in attribute.AllValues)
            {
                // A newline goes only between entries, so there is no trailing empty line.
                // Purposes "A" and "B" become two bulleted paragraphs, "A" and "B".
                if (rtbPurposes.TextLength > 0)
                    rtbPurposes.SelectedText = Environment.NewLine;
                // Bullet and indent are set on the empty selection before inserting, so they apply
                // to the text inserted next.
                rtbPurposes.SelectionBullet = true;
                rtbPurposes.SelectionIndent = 10;
                rtbPurposes.SelectedText = purpose;
            }
        }

        private void ShowValue(LocalizedAttribute attribute, Label label, RichTextBox textBox)
        {
            textBox.Clear();
            // For a null attribute, the box is already cleared and the label keeps its designer text.
            if (attribute != null)
            {
                label.Text = attribute.Name + ":";
                textBox.Text = attribute.Value;
            }
        }

        private void ShowDetails(LocalizedCertificate certificate)
        {
            // One builder is reused for every attribute and reset at the end of each pass.
            StringBuilder sbFullInfo = new StringBuilder();

            foreach (LocalizedAttribute attribute in certificate.AllAttributes)
            {
                foreach (string value in attribute.AllValues)
                    sbFullInfo.AppendFormat("{0}{1}{1}", value, Environment.NewLine);

                ListViewItem newItem = new ListViewItem();
                newItem.Text = attribute.Name;
                newItem.SubItems.Add(attribute.Value);
                // This Tag string is what lvwProperties_SelectedIndexChanged shows when the row is
                // selected.
                newItem.Tag = sbFullInfo.ToString();
                // A false value gives 0, the non-critical image, and true gives 1, the critical
                // image, matching the key order set on imgProperties.
                newItem.ImageIndex = Convert.ToInt32(attribute.IsCritical);
                lvwProperties.Items.Add(newItem);

                sbFullInfo.Length = 0;
            }
        }

        private void lvwProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is false, so the count is 0 or 1. It is 0 when the selection is cleared,
            // including briefly while moving between rows.
            if (lvwProperties.SelectedItems.Count == 1)
                rtbPropertyFull.Text = (string)lvwProperties.SelectedItems[0].Tag;
            else
                rtbPropertyFull.Text = string.Empty;
        }
        #endregion

        //===========================================================
        #region [ Windows Form Handlers ]

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Other components are released only on an explicit dispose, not from a finalizer.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCertificateProperties));
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabCetificate = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.pnlCertificateInfo = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rtbValidTo = new System.Windows.Forms.RichTextBox();
            this.lblValidTo = new System.Windows.Forms.Label();
            this.rtbValidFrom = new System.Windows.Forms.RichTextBox();
            this.lblValidFrom = new System.Windows.Forms.Label();
            this.lblIssuedTo = new System.Windows.Forms.Label();
            this.rtbIssuedBy = new System.Windows.Forms.RichTextBox();
            this.lblIssuedBy = new System.Windows.Forms.Label();
            this.rtbIssuedTo = new System.Windows.Forms.RichTextBox();
            this.rtbPurposes = new System.Windows.Forms.RichTextBox();
            this.lblPurposes = new System.Windows.Forms.Label();
            this.picCertificate = new System.Windows.Forms.PictureBox();
            this.tabDetails = new System.Windows.Forms.TabPage();
            this.rtbPropertyFull = new System.Windows.Forms.RichTextBox();
            this.lvwProperties = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.imgProperties = new System.Windows.Forms.ImageList(this.components);
            this.tabCetificate.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.pnlCertificateInfo.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCertificate)).BeginInit();
            this.tabDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(386, 503);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabCetificate
            // 
            this.tabCetificate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCetificate.Controls.Add(this.tabGeneral);
            this.tabCetificate.Controls.Add(this.tabDetails);
            this.tabCetificate.Location = new System.Drawing.Point(12, 12);
            this.tabCetificate.Name = "tabCetificate";
            this.tabCetificate.SelectedIndex = 0;
            this.tabCetificate.Size = new System.Drawing.Size(470, 485);
            this.tabCetificate.TabIndex = 3;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.pnlCertificateInfo);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(462, 459);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "Ümumi";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // pnlCertificateInfo
            // 
            this.pnlCertificateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCertificateInfo.BackColor = System.Drawing.SystemColors.Window;
            this.pnlCertificateInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlCertificateInfo.Controls.Add(this.tableLayoutPanel1);
            this.pnlCertificateInfo.Controls.Add(this.rtbPurposes);
            this.pnlCertificateInfo.Controls.Add(this.lblPurposes);
            this.pnlCertificateInfo.Controls.Add(this.picCertificate);
            this.pnlCertificateInfo.Location = new System.Drawing.Point(6, 6);
            this.pnlCertificateInfo.Name = "pnlCertificateInfo";
            this.pnlCertificateInfo.Size = new System.Drawing.Size(450, 443);
            this.pnlCertificateInfo.TabIndex = 2;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
            this.tableLayoutPanel1.Controls.Add(this.rtbValidTo, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblValidTo, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.rtbValidFrom, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblValidFrom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblIssuedTo, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.rtbIssuedBy, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblIssuedBy, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.rtbIssuedTo, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(7, 166);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(436, 200);
            this.tableLayoutPanel1.TabIndex = 15;
            // 
            // rtbValidTo
            // 
            this.rtbValidTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbValidTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbValidTo.Location = new System.Drawing.Point(155, 153);
            this.rtbValidTo.Name = "rtbValidTo";
            this.rtbValidTo.Size = new System.Drawing.Size(278, 44);
            this.rtbValidTo.TabIndex = 17;
            this.rtbValidTo.Text = "dd/mm/yyyy";
            // 
            // lblValidTo
            // 
            this.lblValidTo.AutoSize = true;
            this.lblValidTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValidTo.Location = new System.Drawing.Point(0, 150);
            this.lblValidTo.Margin = new System.Windows.Forms.Padding(0);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Size = new System.Drawing.Size(52, 13);
            this.lblValidTo.TabIndex = 18;
            this.lblValidTo.Text = "Valid to:";
            // 
            // rtbValidFrom
            // 
            this.rtbValidFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbValidFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbValidFrom.Location = new System.Drawing.Point(155, 103);
            this.rtbValidFrom.Name = "rtbValidFrom";
            this.rtbValidFrom.Size = new System.Drawing.Size(278, 44);
            this.rtbValidFrom.TabIndex = 16;
            this.rtbValidFrom.Text = "dd/mm/yyyy";
            // 
            // lblValidFrom
            // 
            this.lblValidFrom.AutoSize = true;
            this.lblValidFrom.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValidFrom.Location = new System.Drawing.Point(0, 100);
            this.lblValidFrom.Margin = new System.Windows.Forms.Padding(0);
            this.lblValidFrom.Name = "lblValidFrom";
            this.lblValidFrom.Size = new System.Drawing.Size(67, 13);
            this.lblValidFrom.TabIndex = 0;
            this.lblValidFrom.Text = "Valid from:";
            // 
            // lblIssuedTo
            // 
            this.lblIssuedTo.AutoSize = true;
            this.lblIssuedTo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIssuedTo.Location = new System.Drawing.Point(0, 0);
            this.lblIssuedTo.Margin = new System.Windows.Forms.Padding(0);
            this.lblIssuedTo.Name = "lblIssuedTo";
            this.lblIssuedTo.Size = new System.Drawing.Size(63, 13);
            this.lblIssuedTo.TabIndex = 8;
            this.lblIssuedTo.Text = "Issued to:";
            // 
            // rtbIssuedBy
            // 
            this.rtbIssuedBy.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbIssuedBy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbIssuedBy.Location = new System.Drawing.Point(155, 53);
            this.rtbIssuedBy.Name = "rtbIssuedBy";
            this.rtbIssuedBy.Size = new System.Drawing.Size(278, 44);
            this.rtbIssuedBy.TabIndex = 5;
            this.rtbIssuedBy.Text = "Certificate Issuer";
            // 
            // lblIssuedBy
            // 
            this.lblIssuedBy.AutoSize = true;
            this.lblIssuedBy.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIssuedBy.Location = new System.Drawing.Point(0, 50);
            this.lblIssuedBy.Margin = new System.Windows.Forms.Padding(0);
            this.lblIssuedBy.Name = "lblIssuedBy";
            this.lblIssuedBy.Size = new System.Drawing.Size(65, 13);
            this.lblIssuedBy.TabIndex = 13;
            this.lblIssuedBy.Text = "Issued by:";
            // 
            // rtbIssuedTo
            // 
            this.rtbIssuedTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbIssuedTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbIssuedTo.Location = new System.Drawing.Point(155, 3);
            this.rtbIssuedTo.Name = "rtbIssuedTo";
            this.rtbIssuedTo.Size = new System.Drawing.Size(278, 44);
            this.rtbIssuedTo.TabIndex = 5;
            this.rtbIssuedTo.Text = "Certificate issued to";
            // 
            // rtbPurposes
            // 
            this.rtbPurposes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbPurposes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbPurposes.BulletIndent = 10;
            this.rtbPurposes.Location = new System.Drawing.Point(7, 78);
            this.rtbPurposes.Name = "rtbPurposes";
            this.rtbPurposes.Size = new System.Drawing.Size(436, 82);
            this.rtbPurposes.TabIndex = 5;
            this.rtbPurposes.Text = "Purpose 1\nPurpose 2";
            // 
            // lblPurposes
            // 
            this.lblPurposes.AutoSize = true;
            this.lblPurposes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPurposes.Location = new System.Drawing.Point(4, 57);
            this.lblPurposes.Name = "lblPurposes";
            this.lblPurposes.Size = new System.Drawing.Size(271, 13);
            this.lblPurposes.TabIndex = 4;
            this.lblPurposes.Text = "Certificate is intended for following purpose(s):";
            // 
            // picCertificate
            // 
            this.picCertificate.Image = ((System.Drawing.Image)(resources.GetObject("picCertificate.Image")));
            this.picCertificate.Location = new System.Drawing.Point(7, 7);
            this.picCertificate.Name = "picCertificate";
            this.picCertificate.Size = new System.Drawing.Size(48, 38);
            this.picCertificate.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picCertificate.TabIndex = 2;
            this.picCertificate.TabStop = false;
            // 
            // tabDetails
            // 
            this.tabDetails.Controls.Add(this.rtbPropertyFull);
            this.tabDetails.Controls.Add(this.lvwProperties);
            this.tabDetails.Location = new System.Drawing.Point(4, 22);
            this.tabDetails.Name = "tabDetails";
            this.tabDetails.Padding = new System.Windows.Forms.Padding(3);
            this.tabDetails.Size = new System.Drawing.Size(462, 459);
            this.tabDetails.TabIndex = 1;
            this.tabDetails.Text = "Təfsilatlar";
            this.tabDetails.UseVisualStyleBackColor = true;
            // 
            // rtbPropertyFull
            // 
            this.rtbPropertyFull.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbPropertyFull.BackColor = System.Drawing.SystemColors.Window;
            this.rtbPropertyFull.Location = new System.Drawing.Point(7, 259);
            this.rtbPropertyFull.Name = "rtbPropertyFull";
            this.rtbPropertyFull.ReadOnly = true;
            this.rtbPropertyFull.Size = new System.Drawing.Size(449, 190);
            this.rtbPropertyFull.TabIndex = 1;
            this.rtbPropertyFull.Text = "";
            // 
            // lvwProperties
            // 
            this.lvwProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvwProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colValue});
            this.lvwProperties.FullRowSelect = true;
            this.lvwProperties.Location = new System.Drawing.Point(7, 7);
            this.lvwProperties.MultiSelect = false;
            this.lvwProperties.Name = "lvwProperties";
            this.lvwProperties.Size = new System.Drawing.Size(449, 245);
            this.lvwProperties.SmallImageList = this.imgProperties;
            this.lvwProperties.TabIndex = 0;
            this.lvwProperties.UseCompatibleStateImageBehavior = false;
            this.lvwProperties.View = System.Windows.Forms.View.Details;
            this.lvwProperties.SelectedIndexChanged += new System.EventHandler(this.lvwProperties_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Tag = "colName";
            this.colName.Text = "Field";
            this.colName.Width = 215;
            // 
            // colValue
            // 
            this.colValue.Tag = "colValue";
            this.colValue.Text = "Value";
            this.colValue.Width = 210;
            // 
            // imgProperties
            // 
            this.imgProperties.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgProperties.ImageStream")));
            this.imgProperties.TransparentColor = System.Drawing.Color.Transparent;
            this.imgProperties.Images.SetKeyName(0, "certificate_property_noncritical.bmp");
            this.imgProperties.Images.SetKeyName(1, "certificate_property_critical.bmp");
            // 
            // frmCertificateProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(494, 541);
            this.Controls.Add(this.tabCetificate);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("simatokenicon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCertificateProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sertifikatın xassəsi";
            this.Load += new System.EventHandler(this.frmCertificateProperties_Load);
            this.tabCetificate.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.pnlCertificateInfo.ResumeLayout(false);
            this.pnlCertificateInfo.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCertificate)).EndInit();
            this.tabDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
    }
}
