/*
 * Shows certificates supplied by a host in a two-column list, with a details box above it, and
 * keeps one of them as the current selection. A refresh clears the list and raises RefreshClicked
 * on a background thread. The handler adds certificates through AddCertToList, which marshals each
 * item onto the UI thread. FillComplete then re-enables the button, updates the overlay label and
 * raises RefreshFinished. User clicks go through CurrentCert into SelectCertificate, which finds
 * the item by serial number, fills the details box and raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using System.Security.Principal;
using System.Security.AccessControl;
using DorreTor.Certificates.CertificateInfoView;

namespace DorreTor.eDoc
{

    public class CertificateList : UserControl
    {
        private StoreLocation m_StoreLocation = StoreLocation.CurrentUser;
        private StoreName m_StoreName = StoreName.My;
        /// <summary>
        /// The certificate shown in the details box, taken from a list item's Tag; null when the
        /// last selection matched nothing.
        /// </summary>
        private X509Certificate2 m_Current;
        /// <summary>
        /// Set by FillComplete; VisibleChanged starts a fill only while this is false, so the first
        /// time the control is shown triggers one automatic fill.
        /// </summary>
        private bool m_ListFilled = false;
        /// <summary>
        /// Non-null while a fill runs, which makes RefreshList refuse a second fill; read and
        /// written under lock(this).
        /// </summary>
        private Thread m_FillThread;
        /// <summary>
        /// Overlay label placed inside the list view by the constructor; it shows the reading
        /// message during a fill and the not-found message when a fill yields no items.
        /// </summary>
        private Label lblWarning;

        public event EventHandler RefreshClicked;
        public event EventHandler SelectionChanged;
        public event EventHandler RefreshFinished;
        private System.Windows.Forms.TableLayoutPanel tableLayout;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.ListView lvCerts;
        private System.Windows.Forms.ColumnHeader colIssuedTo;
        private System.Windows.Forms.ColumnHeader colIssuedBy;
        private System.Windows.Forms.RichTextBox rtbCurrentCertificate;
        private System.ComponentModel.IContainer components = null;

        public CertificateList()
        {
            InitializeComponent();
            lblWarning = new Label();
            lblWarning.AutoSize = true;
            lblWarning.BackColor = Color.LightYellow;
            lblWarning.Visible = false;
            lvCerts.Controls.Add(lblWarning);
        }

        public override string Text
        {
            get { return lblText.Text; }
            set { lblText.Text = value; }
        }

        public string ButtonText
        {
            get { return btnRefresh.Text; }
            set { btnRefresh.Text = value; }
        }

        public StoreLocation StoreLocation
        {
            get { return m_StoreLocation; }
            set { m_StoreLocation = value; }
        }

        public StoreName StoreName
        {
            get { return m_StoreName; }
            set { m_StoreName = value; }
        }

        /// <summary>
        /// Returns an empty string for null. Purposes are joined by prefixing each one with ", "
        /// and then dropping the leading separator, so ["A","B"] becomes ", A, B" and then "A, B".
        /// </summary>
        private String FormatCert(X509Certificate2 cert)
        {
            if (cert == null)
                return "";
            else
            {
                StringBuilder role = new StringBuilder();
                CertificateInfoView cw = new CertificateInfoView(cert);
                LocalizedCertificate localized = cw.ApplyLocalization();
                string separator = ", ";
                foreach (string EKU in localized.Purposes.AllValues)
                {
                    role.Append(separator);
                    role.Append(EKU);
                }
                // With no purposes the builder is empty and nothing is removed.
                if (role.Length >= separator.Length)
                {
                    role.Remove(0, separator.Length);
                }
                return String.Format(Strings.FormatCert, GetX500NameElement(cert.Subject, "CN"), GetX500NameElement(cert.Issuer, "CN"), cert.SerialNumber, cert.NotAfter, role.ToString());
            }
        }
        public X509Certificate2 CurrentCert
        {
            get
            {
                return this.m_Current;
            }
            // Matching is by serial number against the listed items, so a certificate not in the
            // list clears the selection. m_Current becomes the item's Tag, not the object passed
            // in.
            set
            {
                if (value != null)
                {
                    SelectCertificate(value.SerialNumber);
                }
                else
                {
                    SelectCertificate(String.Empty);
                }
            }
        }
        public string SelectedSerialNumber
        {
            get
            {
                if (m_Current != null)
                {
                    return m_Current.SerialNumber;
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        /// <summary>
        /// The serial comparison ignores case. The loop does not stop at the first match, so if
        /// several items share a serial, the last one becomes current.
        /// </summary>
        public void SelectCertificate(string serialNumber)
        {
            bool selected = false;
            foreach (ListViewItem item in this.lvCerts.Items)
            {
                X509Certificate2 cert = item.Tag as X509Certificate2;
                if (cert != null && cert.SerialNumber.Equals(serialNumber, StringComparison.InvariantCultureIgnoreCase))
                {
                    m_Current = cert;
                    this.rtbCurrentCertificate.Text = FormatCert(m_Current);
                    // The handler is detached so that setting item.Selected does not re-enter
                    // through lvCerts_SelectedIndexChanged, CurrentCert and back into this method.
                    lvCerts.SelectedIndexChanged -= new EventHandler(lvCerts_SelectedIndexChanged);
                    lvCerts.Focus();
                    this.lvCerts.FocusedItem = item;
                    item.Selected = true;
                    this.lvCerts.SelectedIndexChanged += new EventHandler(lvCerts_SelectedIndexChanged);
                    selected = true;
                }
            }
            if (!selected)
            {
                m_Current = null;
                this.rtbCurrentCertificate.Text = String.Empty;
                this.lvCerts.SelectedIndexChanged -= new EventHandler(lvCerts_SelectedIndexChanged);
                foreach (ListViewItem item in lvCerts.Items)
                {
                    item.Selected = false;
                }
                this.lvCerts.SelectedIndexChanged += new EventHandler(lvCerts_SelectedIndexChanged);
            }
            // Raised on every call, whether or not anything matched or changed.
            if (SelectionChanged != null)
                this.SelectionChanged(this, new EventArgs());
        }
        private void btnChange_Click(object sender, EventArgs e)
        {
            // The button stays disabled until FillComplete enables it again.
            this.btnRefresh.Enabled = false;
            this.RefreshList();
        }

        private void RefreshList()
        {
            lock (this)
            {
                // A fill is already running, so the list is left as it is.
                if (this.m_FillThread != null)
                    return;
                this.lvCerts.Items.Clear();
                this.lblWarning.Text = Strings.ReadingCertificateList;
                this.lblWarning.Visible = true;
                this.CenterWarning();
                // Without a RefreshClicked subscriber, no thread is started and FillComplete is
                // not called.
                if (RefreshClicked != null)
                {
                    this.UseWaitCursor = true;
                    this.m_FillThread = new Thread(new ThreadStart(FillList));
                    this.m_FillThread.Start();
                }
            }
        }
        private void CenterWarning()
        {
            // Integer centering: for a 307x171 list and a 100x13 label, Left is 103 and Top is 79.
            lblWarning.Left = (lvCerts.Width - lblWarning.Width) / 2;
            lblWarning.Top = (lvCerts.Height - lblWarning.Height) / 2;
        }
        private void FillList()
        {
            try
            {
                try
                {
                    // Runs on the fill thread. Exceptions from the handler are swallowed, and the
                    // finally block still resets the fill state.
                    this.RefreshClicked(this, new EventArgs());
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Cleared under RefreshList's lock before the button is enabled again, so a refresh
                // clicked at once starts a new fill.
                lock (this)
                    this.m_FillThread = null;
                this.FillComplete();
            }
        }
        // Gets certain certificate headerName. These values are positioned inside stringToSplit.
        // stringToSplit example: "CN=00, 06=d, ...."
        // headerName example: CN or O or 06 etc.
        private string GetX500NameElement(string stringToSplit, string headerName)
        {
            // A part is matched only if it has exactly one '='. The name is trimmed and compared
            // case-sensitively, and the first match wins.
            if (stringToSplit != null && headerName != null)
            {
                // Get the entire string of values split by comma
                string[] parts = stringToSplit.Split(',');
                foreach (string part in parts)
                {
                    // Each entry like "CN=name_of_CN" but possibly with some additional spaces, so
                    // split it by "=" and trim each part
                    string[] nameValue = part.Split('=');
                    if (nameValue.Length == 2 && nameValue[0].Trim() == headerName)
                    {
                        // If found, return the value inside
                        return nameValue[1].Trim();
                    }
                }
            }
            // Not found. Return null
            return null;
        }

        // Adds a certificate to the list showing the CN of subject and issuer instead of the full name
        public void AddCertToList(X509Certificate2 cert)
        {
            // Both columns show null text when the name has no CN. The Tag holds the certificate
            // that selection and double-click read back.
            ListViewItem item = new ListViewItem(new string[] { GetX500NameElement(cert.Subject, "CN"), GetX500NameElement(cert.Issuer, "CN") });
            item.Tag = cert;
            this.AddItem(item);
        }
        private delegate void ItemFunc(ListViewItem item);
        void AddItem(ListViewItem item)
        {
            // Invoke blocks the fill thread until the UI thread has added the item, so items
            // appear in the order they were added.
            if (!this.lvCerts.InvokeRequired)
            {
                this.lvCerts.Items.Add(item);
            }
            else
                this.lvCerts.Invoke(
                  new ItemFunc(AddItem), new object[] { item });
        }

        private delegate void VoidFunc();
        private void FillComplete()
        {
            // Set before marshalling, so the flag is already true when the fill thread returns.
            this.m_ListFilled = true;
            if (!this.lvCerts.InvokeRequired)
            {
                this.btnRefresh.Enabled = true;
                // An empty result keeps the label visible and switches it to the not-found
                // message.
                if (this.lvCerts.Items.Count == 0)
                {
                    this.lblWarning.Text = Strings.frmSigningWizard_CannotFindCertificate;
                    this.CenterWarning();
                }
                else
                {
                    this.lblWarning.Visible = false;
                }
                this.UseWaitCursor = false;
                if (RefreshFinished != null)
                {
                    this.RefreshFinished(this, EventArgs.Empty);
                }
            }
            else
                this.lvCerts.Invoke(
                  new VoidFunc(FillComplete));
        }

        /// <summary>
        /// Removes the items; the columns stay for the next fill.
        /// </summary>
        public void ClearList()
        {
            lvCerts.Items.Clear();
        }

        private void lvCerts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change to no selection is ignored, so m_Current keeps its last value.
            if (this.lvCerts.SelectedItems.Count != 0)
                CurrentCert = this.lvCerts.SelectedItems[0].Tag as X509Certificate2;
        }

        private void lvCerts_DoubleClick(object sender, EventArgs e)
        {
            if (this.lvCerts.SelectedItems.Count != 0)
            {
                // Tags are set by AddCertToList to the certificate being shown.
                X509Certificate2 thisCert = (X509Certificate2)this.lvCerts.SelectedItems[0].Tag;
                frmCertificateProperties frmCert = new frmCertificateProperties(thisCert);
                frmCert.ShowDialog(this);
            }
        }

        private void CertificateList_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Only the first showing before any completed fill starts a refresh; later
                // showings keep the existing items.
                if (!this.m_ListFilled)
                    RefreshList();
            }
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
        /// Lays out three rows: the caption in a 16-pixel row, then the details box beside the
        /// refresh button, then the list spanning both columns and taking the remaining height.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayout = new TableLayoutPanel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblText = new System.Windows.Forms.Label();
            this.lvCerts = new System.Windows.Forms.ListView();
            this.colIssuedTo = new System.Windows.Forms.ColumnHeader();
            this.colIssuedBy = new System.Windows.Forms.ColumnHeader();
            this.rtbCurrentCertificate = new System.Windows.Forms.RichTextBox();
            this.tableLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout
            // 
            this.tableLayout.ColumnCount = 2;
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout.Controls.Add(this.rtbCurrentCertificate, 0, 1);
            this.tableLayout.Controls.Add(this.btnRefresh, 1, 1);
            this.tableLayout.Controls.Add(this.lblText, 0, 0);
            this.tableLayout.Controls.Add(this.lvCerts, 0, 2);
            this.tableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout.Location = new System.Drawing.Point(0, 0);
            this.tableLayout.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayout.Name = "tableLayout";
            this.tableLayout.RowCount = 3;
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout.Size = new System.Drawing.Size(311, 242);
            this.tableLayout.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnRefresh.Location = new System.Drawing.Point(238, 18);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(71, 41);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "Refresh list";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnChange_Click);
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(2, 0);
            this.lblText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(86, 13);
            this.lblText.TabIndex = 2;
            this.lblText.Text = "Select certificate";
            // 
            // lvCerts
            // 
            this.lvCerts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIssuedTo,
            this.colIssuedBy});
            this.tableLayout.SetColumnSpan(this.lvCerts, 2);
            this.lvCerts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvCerts.FullRowSelect = true;
            this.lvCerts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvCerts.HideSelection = false;
            this.lvCerts.Location = new System.Drawing.Point(2, 69);
            this.lvCerts.Margin = new System.Windows.Forms.Padding(2, 8, 2, 2);
            this.lvCerts.MultiSelect = false;
            this.lvCerts.Name = "lvCerts";
            this.lvCerts.Size = new System.Drawing.Size(307, 171);
            this.lvCerts.TabIndex = 3;
            this.lvCerts.UseCompatibleStateImageBehavior = false;
            this.lvCerts.View = System.Windows.Forms.View.Details;
            this.lvCerts.SelectedIndexChanged += new System.EventHandler(this.lvCerts_SelectedIndexChanged);
            this.lvCerts.DoubleClick += new System.EventHandler(this.lvCerts_DoubleClick);
            // 
            // colIssuedTo
            // 
            this.colIssuedTo.Tag = "colIssuedTo";
            this.colIssuedTo.Text = "Issued To";
            this.colIssuedTo.Width = 200;
            // 
            // colIssuedBy
            // 
            this.colIssuedBy.Tag = "colIssuedBy";
            this.colIssuedBy.Text = "Issued By";
            this.colIssuedBy.Width = 200;
            // 
            // rtbCurrentCertificate
            // 
            this.rtbCurrentCertificate.BackColor = System.Drawing.SystemColors.Control;
            this.rtbCurrentCertificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbCurrentCertificate.Location = new System.Drawing.Point(3, 19);
            this.rtbCurrentCertificate.Name = "rtbCurrentCertificate";
            this.rtbCurrentCertificate.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbCurrentCertificate.Size = new System.Drawing.Size(230, 39);
            this.rtbCurrentCertificate.TabIndex = 4;
            this.rtbCurrentCertificate.Text = "";
            // 
            // CertificateList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayout);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "CertificateList";
            this.Size = new System.Drawing.Size(311, 242);
            this.VisibleChanged += new System.EventHandler(this.CertificateList_VisibleChanged);
            this.tableLayout.ResumeLayout(false);
            this.tableLayout.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
