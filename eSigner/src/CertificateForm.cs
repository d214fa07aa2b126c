/*
 * Lists certificates from the current user's personal store in a grid and, when the mode allows a
 * choice, returns the chosen row's serial. The constructor sets the captions for the mode and
 * loads the rows. OK or a double click calls SelectCertificate, which looks the serial up again,
 * fills the public properties and Main's static fields, then closes with OK. In signing mode it
 * also reads the signature level and looks for a paired authentication certificate.
 */
using System;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace eSigner
{
    /// <summary>
    /// Kompüterdə olan sertifikatlar: mode 0 - baxmaq, 1 - imza sertifikatını seçmək,
    /// 2 - deşifrləmə sertifikatını seçmək
    /// </summary>
    public partial class CertificateForm : Form
    {
        /// <summary>
        /// 0 views only and 1 selects a signing certificate. Any other value takes the decryption
        /// caption, and only 2 also limits the list to certificates with a private key.
        /// </summary>
        int mode;

        public string AuthCertificateSerial { get; private set; }
        public string SignCertificateSerial { get; private set; }
        public SignatureLevel SignatureLevel { get; private set; }

        public CertificateForm(int mode)
        {
            InitializeComponent();

            this.mode = mode;
            // This default matches combo index 0; only mode 1 overwrites it on selection.
            SignatureLevel = SignatureLevel.Timestamped;
            cbLevel.Items.Add("Sadə imza (zaman möhürü ilə)");
            cbLevel.Items.Add("XAdES-BES imza (zaman möhürü olmadan)");
            cbLevel.SelectedIndex = 0;
            if (mode == 0)
            {
                Text = "Kompüterdə olan bütün sertifikatlar";
                bOK.Visible = false;
                bCancel.Text = "Bağlamaq";
            }
            else if (mode == 1)
            {
                Text = "İmza sertifikatının seçilməsi";
            }
            else
            {
                Text = "Deşifrləmə sertifikatının seçilməsi";
            }
            lLevel.Visible = mode == 1;
            cbLevel.Visible = mode == 1;
            LoadCertificates();
        }

        /// <summary>
        /// Forma OK ilə bağlanıbsa formu, əks halda null qaytarır
        /// </summary>
        public static CertificateForm GetCertificate(IWin32Window owner, int context)
        {
            CertificateForm frm = new CertificateForm(context);
            if (owner is Form)
            {
                // An owning Form makes the dialog 30 pixels smaller in each dimension, e.g. an
                // 800×600 owner gives 770×570; other owners leave the designer size.
                frm.Width = ((Form)owner).Width - 30;
                frm.Height = ((Form)owner).Height - 30;
            }
            if (frm.ShowDialog(owner) == DialogResult.OK)
            {
                return frm;
            }
            return null;
        }

        /// <summary>
        /// CurrentUser\My-dakı sertifikatlar; imza üçün yalnız imza sertifikatları, deşifrləmə üçün
        /// gizli açarı olanlar
        /// </summary>
        void LoadCertificates()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Sertifikat sahibi", typeof(string));
            dt.Columns.Add("Sertifikasiya mərkəzi", typeof(string));
            dt.Columns.Add("Qüv. minmə tarixi", typeof(DateTime));
            dt.Columns.Add("Qüv. düşmə tarixi", typeof(DateTime));
            dt.Columns.Add("Seriya nömrəsi", typeof(string));

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                // In mode 1 a certificate needs both a private key and IsRightUsageSigning; mode 0
                // lists every certificate.
                if (mode == 1 && !(cert.HasPrivateKey && SignatureHelper.IsRightUsageSigning(cert)))
                    continue;
                if (mode == 2 && !cert.HasPrivateKey)
                    continue;
                // SelectCertificate reads the serial back from this last column by its header
                // text.
                dt.Rows.Add(new object[] { Main.GetCN(cert.Subject), Main.GetCN(cert.Issuer), cert.NotBefore, cert.NotAfter, cert.SerialNumber });
            }
            store.Close();

            gCertificates.DataSource = dt;
            bOK.Enabled = dt.Rows.Count > 0;
        }

        /// <summary>
        /// İmza sertifikatının cütü olan autentifikasiya sertifikatı: eyni mərkəz, clientAuth və
        /// seriya nömrəsinin sayğacı (son 12 rəqəm) bir vahid fərqlənir. Tapılmasa imza sertifikatı
        /// özü qaytarılır, parametrlərdəki sertifikat kimi.
        /// </summary>
        static string FindAuthCertificateSerial(X509Certificate2 signCertificate)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                string serial = signCertificate.SerialNumber;
                // Only 28-character hex serials are paired: the first 16 characters act as a
                // prefix and the last 12 as a counter.
                if (serial.Length != 28)
                    return serial;
                // For example, a suffix of 00000000000A parses to 10, so suffixes parsing to 9 or
                // 11 qualify.
                long counter = Convert.ToInt64(serial.Substring(16), 16);
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    string other = cert.SerialNumber;
                    // A candidate must share the prefix and the issuer, differ by exactly one in
                    // the counter, and pass the authentication usage check; the first match in
                    // store order wins.
                    if (other.Length == 28 && other.Substring(0, 16) == serial.Substring(0, 16) &&
                        Math.Abs(Convert.ToInt64(other.Substring(16), 16) - counter) == 1 &&
                        cert.Issuer == signCertificate.Issuer && SignatureHelper.IsRightUsageAuthentication(cert))
                    {
                        return other;
                    }
                }
                return serial;
            }
            finally
            {
                // The store is closed even when parsing a serial throws.
                store.Close();
            }
        }

        void SelectCertificate()
        {
            // View mode never yields a selection, and without a current row nothing happens.
            if (mode == 0 || gCertificates.CurrentRow == null) return;
            string serial = gCertificates.CurrentRow.Cells["Seriya nömrəsi"].Value.ToString();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // The serial is looked up again with validOnly false, so expired or untrusted
            // certificates are still found; if the certificate is gone, the form stays open
            // without a result.
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, false);
            store.Close();
            if (found.Count == 0) return;

            SignCertificateSerial = serial;
            AuthCertificateSerial = serial;
            if (mode == 1)
            {
                AuthCertificateSerial = FindAuthCertificateSerial(found[0]);
                SignatureLevel = cbLevel.SelectedIndex == 1 ? SignatureLevel.Basic : SignatureLevel.Timestamped;
            }
            // new CertificateForm(1) ilə açanlar seçimi bu sahələrdən oxuyur
            Main.DecrCerSubject = found[0].Subject;
            Main.DecrCerSerial = serial;

            // An OK result is what makes GetCertificate return the form rather than null.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            SelectCertificate();
        }

        private void gCertificates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            SelectCertificate();
        }
    }
}
