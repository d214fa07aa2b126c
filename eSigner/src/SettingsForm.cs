/*
 * Lets the user pick a default signing certificate from the current user's personal store and a
 * folder for recipient certificates, and saves both to Settings1. LoadSettings fills the combo box
 * with a blank first entry, then one entry per store certificate. It keeps the certificates in a
 * parallel list, so combo index i maps to list index i−1. bOK_Click reads that mapping back and
 * saves serial, subject and folder. Cancel closes the form without saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;

namespace eSigner
{
    /// <summary>
    /// İmza parametrləri: susmaya görə imza sertifikatı və alıcı sertifikatlarının qovluğu
    /// </summary>
    public class SettingsForm : Form
    {
        private List<X509Certificate2> certificates = new List<X509Certificate2>();

        private Label lCertificate;
        private ComboBox cbCertificate;
        private Label lFolder;
        private TextBox tbFolder;
        private Button bFolder;
        private Button bOK;
        private Button bCancel;

        public SettingsForm()
        {
            InitializeComponent();
            LoadSettings();
        }

        /// <summary>
        /// İstifadəçinin sertifikatlarını və cari parametrləri yükləmək
        /// </summary>
        void LoadSettings()
        {
            // The blank entry at index 0 means no default certificate. It stays selected when no
            // stored serial matches.
            cbCertificate.Items.Add("");
            cbCertificate.SelectedIndex = 0;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                certificates.Add(cert);
                cbCertificate.Items.Add(cert.GetNameInfo(X509NameType.SimpleName, false) + " (" + cert.SerialNumber + ")");
                if (cert.SerialNumber == Settings1.Default.signcerserial)
                {
                    // Count is read after the Add, so it equals the combo index of the entry just
                    // added: the first certificate is list item 0 and combo item 1. If several
                    // certificates carry the saved serial, the last one stays selected.
                    cbCertificate.SelectedIndex = certificates.Count;
                }
            }
            store.Close();
            tbFolder.Text = Settings1.Default.userCertificatesPath;
        }

        void bFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folder = new FolderBrowserDialog();
            folder.SelectedPath = tbFolder.Text;
            if (folder.ShowDialog() == DialogResult.OK)
            {
                tbFolder.Text = folder.SelectedPath;
            }
        }

        void bOK_Click(object sender, EventArgs e)
        {
            // Choosing the blank entry saves an empty serial and subject.
            X509Certificate2 cert = cbCertificate.SelectedIndex > 0 ? certificates[cbCertificate.SelectedIndex - 1] : null;
            Settings1.Default.signcerserial = cert == null ? "" : cert.SerialNumber;
            Settings1.Default.signcersubject = cert == null ? "" : cert.Subject;
            Settings1.Default.userCertificatesPath = tbFolder.Text;
            Settings1.Default.Save();
            Close();
        }

        private void InitializeComponent()
        {
            this.lCertificate = new Label();
            this.cbCertificate = new ComboBox();
            this.lFolder = new Label();
            this.tbFolder = new TextBox();
            this.bFolder = new Button();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();
            // 
            // lCertificate
            // 
            this.lCertificate.AutoSize = true;
            this.lCertificate.Location = new Point(12, 15);
            this.lCertificate.Name = "lCertificate";
            this.lCertificate.Text = "İmza sertifikatı";
            // 
            // cbCertificate
            // 
            this.cbCertificate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCertificate.Location = new Point(12, 33);
            this.cbCertificate.Name = "cbCertificate";
            this.cbCertificate.Size = new Size(460, 21);
            this.cbCertificate.TabIndex = 0;
            // 
            // lFolder
            // 
            this.lFolder.AutoSize = true;
            this.lFolder.Location = new Point(12, 67);
            this.lFolder.Name = "lFolder";
            this.lFolder.Text = "Şifrləmə sertifikatlarının qovluğu";
            // 
            // tbFolder
            // 
            this.tbFolder.Location = new Point(12, 85);
            this.tbFolder.Name = "tbFolder";
            this.tbFolder.Size = new Size(420, 20);
            this.tbFolder.TabIndex = 1;
            // 
            // bFolder
            // 
            this.bFolder.FlatStyle = FlatStyle.Flat;
            this.bFolder.Location = new Point(438, 83);
            this.bFolder.Name = "bFolder";
            this.bFolder.Size = new Size(34, 23);
            this.bFolder.TabIndex = 2;
            this.bFolder.Text = "...";
            this.bFolder.Click += new EventHandler(this.bFolder_Click);
            // 
            // bOK
            // 
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.FlatStyle = FlatStyle.Flat;
            this.bOK.Location = new Point(264, 125);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(100, 25);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.FlatStyle = FlatStyle.Flat;
            this.bCancel.Location = new Point(372, 125);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(100, 25);
            this.bCancel.TabIndex = 4;
            this.bCancel.Text = "İmtina";
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(484, 162);
            this.Controls.AddRange(new Control[] { this.lCertificate, this.cbCertificate, this.lFolder, this.tbFolder, this.bFolder, this.bOK, this.bCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "İmza parametrləri";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
