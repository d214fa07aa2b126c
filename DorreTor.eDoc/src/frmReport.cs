/*
 * Shows a verification report as a tree, for one SignatureSection or, when none is given, for
 * every signature of Globals.EDocument. The constructor runs LoadReport once: it sets the status
 * line from the chosen report and adds a node per signature with its ActionStep details below it.
 * Saving writes the whole document's report whichever scope is shown.
 */
using System;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace DorreTor.eDoc
{
    /// <summary>
    /// The verification report of Globals.EDocument, or of one of its signatures, as a tree:
    /// one node per signature with its steps below it. The document's report can be saved as XML.
    /// </summary>
    public partial class frmReport : Form
    {
        /// <summary>
        /// Null means the whole document; otherwise the tree and the status line are limited to
        /// this signature.
        /// </summary>
        private readonly SignatureSection m_Signature;

        public frmReport() : this(null)
        {
        }

        public frmReport(SignatureSection signature)
        {
            InitializeComponent();
            Util.LocalizeForm(this, ttip);
            m_Signature = signature;
            try
            {
                LoadReport();
            }
            catch (Exception)
            {
                // A failure while building the report is shown to the user, and the form is still
                // created with whatever LoadReport had filled before the exception.
                Errors.Handle(this, Strings.ErrorDisplayingReport_Title, Strings.ErrorDisplayingReport);
            }
        }

        private void LoadReport()
        {
            ActionResult report = m_Signature == null ? Globals.EDocument.VerificationReport : m_Signature.VerificationReport;
            // Guards the cast in SaveReport: any other report type, or null, leaves saving
            // disabled.
            btnSaveToXML.Enabled = Globals.EDocument.VerificationReport is VerificationResultEDoc;
            string status;
            // A status other than success is built from a resource key made of "Signature_Status_"
            // and the enum name, followed by the report's own localized message.
            if (report == null)
                status = Strings.Signature_Status_Unknown;
            else if (report.Status == ActionStatus.Success)
                status = m_Signature == null ? Strings.frmVerificationProgress_PackageSuccessfullyVerified : Strings.Signature_Status_Success;
            else
                status = Util.Localize("Signature_Status_" + report.Status) + ": " + report.Localize();
            lblStatus.Text = Strings.frmReport_lblStatus + ": " + status;

            // BeginUpdate holds repainting until EndUpdate, so the tree is drawn once after all
            // nodes are added.
            treeViewReport.BeginUpdate();
            treeViewReport.Nodes.Clear();
            foreach (SignatureSection sig in Globals.EDocument.Signatures)
            {
                if (m_Signature != null && sig != m_Signature)
                    continue;
                // A signature not yet verified shows as Unknown and gets no child nodes.
                ActionStatus stat = sig.VerificationReport == null ? ActionStatus.Unknown : sig.VerificationReport.Status;
                TreeNode node = treeViewReport.Nodes.Add(Strings.Signer + ": " + sig.Name + " - " + Util.Localize("SigStatus_" + stat));
                if (sig.VerificationReport != null)
                {
                    foreach (ActionStep step in sig.VerificationReport.Details)
                        node.Nodes.Add(step.LocalizeAction() + ": " + frmVerificationProgress.ResultText(step));
                }
            }
            treeViewReport.ExpandAll();
            treeViewReport.EndUpdate();
        }

        /// <summary>
        /// Writes the document's report as its eDocVerification XML.
        /// </summary>
        internal void SaveReport(string path)
        {
            ((VerificationResultEDoc)Globals.EDocument.VerificationReport).ToXml().Save(path);
        }

        private void btnSaveToXML_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = Strings.SaveReportToXml;
                dlg.Filter = "XML (*.xml)|*.xml";
                dlg.DefaultExt = "xml";
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    SaveReport(dlg.FileName);
                }
                catch (Exception ex)
                {
                    Errors.Handle(this, Strings.SaveReportToXml, Strings.SaveReportToXml_Err + " {0}", ex.Message);
                }
            }
        }
    }
}
