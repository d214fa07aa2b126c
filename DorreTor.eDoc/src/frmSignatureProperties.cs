/*
 * Lists the properties of one signature of Globals.EDocument in a two-column ListView, with its
 * verification status below. The constructor looks the signature up by Id and fills the list once.
 * The certificate row carries the X509Certificate2 in its Tag, which the double-click handler
 * reads to open frmCertificateProperties. The report button opens frmReport limited to this
 * signature.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace DorreTor.eDoc
{
    /// <summary>
    /// The properties of one signature of Globals.EDocument, its status and report; double-click
    /// on the certificate row shows the signer's certificate.
    /// </summary>
    public partial class frmSignatureProperties : Form
    {
        private readonly SignatureSection m_Signature;

        public frmSignatureProperties(string signatureId)
        {
            InitializeComponent();
            Util.LocalizeForm(this, ttip);
            // The loop has no break: if several signatures share the Id, the last one found is
            // kept.
            foreach (SignatureSection sig in Globals.EDocument.Signatures)
            {
                if (sig.Id == signatureId)
                    m_Signature = sig;
            }
            // Callers must be ready for this exception when the Id matches no signature; the form
            // is then not created.
            if (m_Signature == null)
                throw new ArgumentException(signatureId, "signatureId");
            LoadProperties();
        }

        private void LoadProperties()
        {
            SignatureSection sig = m_Signature;
            lvwProperties.Items.Clear();
            AddRow(Strings.frmSignatureProperties_SignatureID, sig.Id);
            // Only this row gets a Tag, so double-clicking any other row does nothing.
            AddRow(Strings.frmSignatureProperties_SigningCertificate, sig.SigningCertificate.Subject).Tag = sig.SigningCertificate;
            AddRow(Strings.frmSignatureProperties_SigningTime, sig.SigningTime.ToString());
            // The timestamp time is converted to local time; without a timestamp the row shows the
            // library's localized absent message.
            AddRow(Strings.Timestamp, sig.TimeStamp != null ? sig.TimeStamp.Time.ToLocalTime().ToString() : Util.LocalizeLibraryMessage("timestamp_absent"));
            // The level text comes from a resource key made of "siglevel_" and the level's string
            // form.
            AddRow(Strings.frmSignatureProperties_SignatureStandard, "XAdES, " + Util.Localize("siglevel_" + sig.SigOptions.Level));
            // The library signs with RSA-SHA256 only.
            AddRow(Strings.frmSignatureProperties_SignatureMethod, "XML-DSig RSA-SHA256");
            // The signature's manifest covers every file and metadata section of the document.
            foreach (FileSection file in Globals.EDocument.Files)
                AddRow(Strings.frmSignatureProperties_SignedFile, file.Name);
            foreach (EdocTemplate section in Globals.EDocument.Templates)
            {
                if (section != null && section.sectionName != null)
                    AddRow(Strings.frmSignatureProperties_SignedMetadata, Util.Localize(section.sectionName));
            }

            // An unverified signature reads as Unknown, and its report button stays disabled
            // below.
            ActionStatus stat = sig.VerificationReport == null ? ActionStatus.Unknown : sig.VerificationReport.Status;
            lblStatus.Text = Strings.frmSignatureProperties_lblStatus + ": " + Util.Localize("SigStatus_" + stat);
            btnReport.Enabled = sig.VerificationReport != null;
        }

        /// <summary>
        /// Returns the new item so the caller can set its Tag.
        /// </summary>
        private ListViewItem AddRow(string name, string value)
        {
            ListViewItem item = lvwProperties.Items.Add(name);
            item.SubItems.Add(value);
            return item;
        }

        private void lvwProperties_DoubleClick(object sender, EventArgs e)
        {
            if (lvwProperties.SelectedItems.Count == 0)
                return;
            // The as-cast yields null for rows without a certificate, which ends the handler.
            X509Certificate2 cert = lvwProperties.SelectedItems[0].Tag as X509Certificate2;
            if (cert == null)
                return;
            try
            {
                frmCertificateProperties frm = new frmCertificateProperties(cert);
                frm.ShowDialog(this);
            }
            catch (Exception)
            {
                Errors.Handle(this, Strings.ErrorDisplayingCertificate_Title, Strings.ErrorDisplayingCertificate);
            }
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            frmReport rep = new frmReport(m_Signature);
            rep.ShowDialog(this);
        }
    }
}
