/*
 * A dialog that lists .cer certificate files from a folder and lets the user add, delete or choose
 * one. The folder comes from application settings or, when that setting is empty, from a registry
 * value. It is read once in the constructor. LoadCertificates rebuilds a DataTable on each call
 * and rebinds the grid with an image column placed first, so the hidden path and subject columns
 * end up at grid indexes 4 and 5. Choosing a row by double click or OK stores its file path in
 * Main.EncCerName and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;


namespace eSigner
{
    /// <summary>
    /// Receiver (Enryptor) sertifikatlar
    /// </summary>
    public class UserCertificates : Form
    {
        /// <summary>
        /// Empty when neither settings nor registry supply a folder; LoadCertificates then shows no
        /// rows.
        /// </summary>
        string certificateFolder; //Sertifikatların sayıqlandığı folder

        private DataGridView gCertificates;
        private Button bAdd;
        private Button bDelete;
        private Panel panel1;
        private Button bView;
        private ImageList imageList1;
        private Button bCancel;
        private IContainer components = null;

        /// <summary>
        /// Makes the dialog 30 pixels smaller than parentForm in each dimension, so parentForm must
        /// not be null; the grid is filled later, in the Load handler.
        /// </summary>
        public UserCertificates(Form parentForm)
        {
            InitializeComponent();
            
            //...certificatesFolder
            SetCertificateFolder();
            //...width
            Width = parentForm.Width - 30;
            //...height
            Height = parentForm.Height - 30;
        }

        /// <summary>
        /// Sertifikatları data grid ə yükləmək
        /// </summary>
        public void LoadCertificates()
        {
            //Yolu təyin etmək
            Directory.SetCurrentDirectory(Main.AppPath);

            // Unbinding leaves only the image column from the previous call, which is then removed
            // as column 0; on the first call no column exists and the empty catch swallows the
            // indexer's exception.
            gCertificates.DataSource = null;
            try
            {
                gCertificates.Columns.Remove(gCertificates.Columns[0]);
            }
            catch { }

            //Data Table
            System.Data.DataTable dt = new System.Data.DataTable();
            // These table columns 0–4 become grid columns 1–5 once the image column is inserted
            // ahead of them.
            dt.Columns.Add("Sertifikat sahibi", typeof(string));
            dt.Columns.Add("Sertifikasiya mərkəzi", typeof(string));
            dt.Columns.Add("Qüv. düşmə tarixi", typeof(DateTime));

            // Full file name, read back by column name when a row is chosen or deleted.
            dt.Columns.Add("path", typeof(string));

            // Full subject distinguished name, kept alongside the shortened display form.
            dt.Columns.Add("subject", typeof(string));

            //certificateFolder; with none set in the settings or the registry the list stays empty
            FileInfo[] files = certificateFolder == "" ? new FileInfo[0] : new DirectoryInfo(certificateFolder).GetFiles("*.cer");
            // Only files with a .cer extension are listed; a file that does not import as a
            // certificate is passed over.
            foreach (FileInfo file in files)
            {
                // The file is read whole into a buffer sized to its length, and the stream is
                // closed before parsing.
                FileStream stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read);
                int len = (int)stream.Length;
                byte[] buf = new byte[len];
                len = stream.Read(buf, 0, len);
                stream.Close();

                X509Certificate2 chert = new X509Certificate2();
                byte[] data = buf;
                // Mono's certificates are immutable (Import throws): the constructor reads the bytes
                try
                {
                    chert = new X509Certificate2(data);
                }
                catch (CryptographicException)
                {
                    continue;
                }

                // Owner and issuer columns show Main.GetCN of the distinguished names, while the
                // unmodified subject goes to the hidden last column.
                string sahib = Main.GetCN(chert.Subject);
                string cencat = Main.GetCN(chert.Issuer);
                string path = file.FullName;
                // NotAfter, the certificate's end of validity, fills the date column.
                DateTime vaxt = chert.NotAfter;
                dt.Rows.Add(new object[] { sahib, cencat, vaxt, path, chert.Subject });                
            }

            //İmage sütunu
            DataGridViewImageColumn imageCol = new DataGridViewImageColumn();
            Image img = imageList1.Images[0];
            imageCol.Image = img;
            // Added before binding, so it takes grid index 0 and every bound column shifts up by
            // one.
            gCertificates.Columns.Add(imageCol);

            gCertificates.DataSource = dt;
            gCertificates.Columns[0].Width = 30;
            // Grid columns 4 and 5 are the table's path and subject: hidden from view, yet still
            // reachable by name.
            gCertificates.Columns[4].Visible = false;
            gCertificates.Columns[5].Visible = false;
            gCertificates.Columns[1].Width = 200;
            gCertificates.Columns[2].Width = 200;
            gCertificates.Columns[3].Width = 170;
            //Enable/Disable buttons
            SetEnableButtons();
        }

        /// <summary>
        /// Sertifikatı əlavə etmək
        /// </summary>
        public void AddFile()
        {
            //OpenFileDialog ile elave etmek
            OpenFileDialog od = new OpenFileDialog();
            od.RestoreDirectory = true;
            od.Title = "Sertifikatı əlavə etmək";
            od.Filter = "sertifikat (*.cer)|*.cer";
            if (od.ShowDialog() == DialogResult.OK)
            {
                // A file with the same name in the certificate folder is overwritten; the grid is
                // refreshed by the caller, not here.
                File.Copy(od.FileName, certificateFolder + "\\" + Path.GetFileName(od.FileName), true);
            }

        }

        /// <summary>
        /// Sertifikatı silmək
        /// </summary>
        public void DeleteFile()
        {
            try
            {
                // Throws when no row is current or the file can't be deleted; the file and the grid
                // then stay as they were.
                string fullPath = gCertificates.Rows[gCertificates.CurrentRow.Index].Cells["path"].Value.ToString();
                File.Delete(fullPath);
                LoadCertificates();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Main.ProjectCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Settings-den ve ya registry-den path almaq
        /// </summary>
        /// <returns></returns>
        public static string GetCertificateFolder()
        {
            // Settings take precedence. The LocalMachine registry value is read only when the
            // setting is empty, and a missing key, a missing value or an exception all yield an
            // empty string.
            string path = "";
            //Settingsden path almaq
            if (Settings1.Default.userCertificatesPath != "")
            {
                path = Settings1.Default.userCertificatesPath;
            }
            else  //Əgər settingsde path tapılmayacaqsa registry-den almaq
	        {
                 try
                 {
                     // OpenSubKey returns null when the key does not exist, which the null check
                     // below handles.
                     using (RegistryKey reg = Registry.LocalMachine.OpenSubKey(@"Software\Ixrolio\ESigner"))
                     {
                         if (reg != null)
                         {
                             object value = reg.GetValue("CertificatesPath");
                             if (value != null)
                             {
                                 path = value.ToString();
                             }
                         }
                     }
                 }

                 catch (System.Exception)
                 {
                     path = "";
                 }
	        }
            return path;
        }

        /// <summary>
        /// Controllerleri enable/disable et
        /// </summary>
        void SetEnableButtons()
        {
            // Rows.Count is zero only when no certificate was listed, because AllowUserToAddRows
            // is off and the grid has no placeholder row.
            bView.Enabled = gCertificates.Rows.Count > 0;
            bDelete.Enabled = gCertificates.Rows.Count > 0;
        }

        /// <summary>
        /// certificatesFolder-i təyin et
        /// </summary>
        void SetCertificateFolder()
        {
            //Registrydan certificates folderini almaq
            certificateFolder = GetCertificateFolder();
        }

        private void UserCertificates_Load(object sender, EventArgs e)
        {
            LoadCertificates();
        }

        /// <summary>
        /// The reload runs even when the file dialog was cancelled.
        /// </summary>
        private void bAdd_Click(object sender, EventArgs e)
        {
            AddFile();
            LoadCertificates();
            SetEnableButtons();
        }

        private void bDelete_Click(object sender, EventArgs e)
        {
            // DeleteFile reloads only on success; this call re-checks the buttons after a failed
            // delete too.
            DeleteFile();
            SetEnableButtons();
        }

        private void gCertificates_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void gCertificates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // a header's double click chooses nothing
            if (e.RowIndex < 0) return;
            // Reads CurrentRow rather than e.RowIndex; with full-row single selection, the double
            // click has already made the clicked row current.
            Main.EncCerName = gCertificates.Rows[gCertificates.CurrentRow.Index].Cells["path"].Value.ToString();
            Close();
        }

        private void bView_Click(object sender, EventArgs e)
        {
            // bView carries DialogResult.OK and is enabled only when rows exist, so a ShowDialog
            // caller sees OK together with a filled Main.EncCerName.
            Main.EncCerName = gCertificates.Rows[gCertificates.CurrentRow.Index].Cells["path"].Value.ToString();
            Close();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching Main.EncCerName, which keeps whatever value it held before.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only, allows one selected row and selects whole rows, so CurrentRow
        /// always names a single certificate. imageList1 loads from the form resources, and
        /// LoadCertificates shows its image 0 on every row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UserCertificates));
            this.gCertificates = new DataGridView();
            this.bAdd = new Button();
            this.bDelete = new Button();
            this.panel1 = new Panel();
            this.bView = new Button();
            this.imageList1 = new ImageList(this.components);
            this.bCancel = new Button();
            ((ISupportInitialize)(this.gCertificates)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gCertificates
            // 
            this.gCertificates.AllowUserToAddRows = false;
            this.gCertificates.AllowUserToDeleteRows = false;
            this.gCertificates.AllowUserToResizeRows = false;
            this.gCertificates.BackgroundColor = SystemColors.Window;
            this.gCertificates.BorderStyle = BorderStyle.None;
            this.gCertificates.CellBorderStyle = DataGridViewCellBorderStyle.None;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.gCertificates.ColumnHeadersDefaultCellStyle = headerStyle;
            this.gCertificates.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.ButtonFace;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.gCertificates.DefaultCellStyle = cellStyle;
            this.gCertificates.Dock = DockStyle.Fill;
            this.gCertificates.GridColor = SystemColors.ButtonFace;
            this.gCertificates.Location = new Point(0, 0);
            this.gCertificates.MultiSelect = false;
            this.gCertificates.Name = "gCertificates";
            this.gCertificates.ReadOnly = true;
            this.gCertificates.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Sunken;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            rowHeaderStyle.ForeColor = SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.gCertificates.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.gCertificates.RowHeadersVisible = false;
            rowsStyle.BackColor = Color.FromArgb(255, 255, 192);
            this.gCertificates.RowsDefaultCellStyle = rowsStyle;
            this.gCertificates.RowTemplate.Height = 24;
            this.gCertificates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gCertificates.ShowCellErrors = false;
            this.gCertificates.ShowCellToolTips = false;
            this.gCertificates.ShowEditingIcon = false;
            this.gCertificates.Size = new Size(618, 367);
            this.gCertificates.TabIndex = 29;
            this.gCertificates.CellContentClick += new DataGridViewCellEventHandler(this.gCertificates_CellContentClick);
            this.gCertificates.CellDoubleClick += new DataGridViewCellEventHandler(this.gCertificates_CellDoubleClick);
            // 
            // bAdd
            // 
            this.bAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bAdd.FlatStyle = FlatStyle.Flat;
            this.bAdd.Location = new Point(292, 13);
            this.bAdd.Margin = new Padding(2);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new Size(100, 25);
            this.bAdd.TabIndex = 30;
            this.bAdd.Text = "Əlavə etmək";
            this.bAdd.UseVisualStyleBackColor = true;
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // bDelete
            // 
            this.bDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bDelete.FlatStyle = FlatStyle.Flat;
            this.bDelete.Location = new Point(400, 13);
            this.bDelete.Margin = new Padding(2);
            this.bDelete.Name = "bDelete";
            this.bDelete.Size = new Size(100, 25);
            this.bDelete.TabIndex = 31;
            this.bDelete.Text = "Silmək";
            this.bDelete.UseVisualStyleBackColor = true;
            this.bDelete.Click += new EventHandler(this.bDelete_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bCancel);
            this.panel1.Controls.Add(this.bView);
            this.panel1.Controls.Add(this.bAdd);
            this.panel1.Controls.Add(this.bDelete);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 317);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(618, 50);
            this.panel1.TabIndex = 32;
            // 
            // bView
            // 
            this.bView.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bView.DialogResult = DialogResult.OK;
            this.bView.FlatStyle = FlatStyle.Flat;
            this.bView.Location = new Point(183, 13);
            this.bView.Margin = new Padding(2);
            this.bView.Name = "bView";
            this.bView.Size = new Size(100, 25);
            this.bView.TabIndex = 32;
            this.bView.Text = "OK";
            this.bView.UseVisualStyleBackColor = true;
            this.bView.Click += new EventHandler(this.bView_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cert.jpg");
            // 
            // bCancel
            // 
            this.bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bCancel.FlatStyle = FlatStyle.Flat;
            this.bCancel.Location = new Point(507, 13);
            this.bCancel.Margin = new Padding(2);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(100, 25);
            this.bCancel.TabIndex = 33;
            this.bCancel.Text = "İmtina";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // UserCertificates
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(618, 367);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.gCertificates);
            this.Margin = new Padding(2);
            this.Name = "UserCertificates";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Şifrləmə sertifikatları";
            this.Load += new EventHandler(this.UserCertificates_Load);
            ((ISupportInitialize)(this.gCertificates)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
