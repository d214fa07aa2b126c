/*
 * Runs Globals.EDocument.VerifyAll on a worker thread while the window lists each check as it
 * starts and finishes. The document's CheckStarted and CheckCompleted events, raised on that
 * thread, reach ShowStep through Invoke, which adds a row per started step and fills in its result
 * on completion; Finish sets the closing status the same way. m_VerifyThread is non-null only
 * while verification runs, and the cancel button and window closing use it to choose between
 * aborting and closing.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Verifies every signature of Globals.EDocument on a thread, lists each step as it runs and
    /// leaves the document's VerificationReport set.
    /// </summary>
    public partial class frmVerificationProgress : Form
    {
        // Events per signature: the SignatureVerification step around its six checks.
        private const int STEPS_PER_SIGNATURE = 7;

        private Thread m_VerifyThread = null;
        /// <summary>
        /// Index into Signatures of the signature whose steps are arriving; it starts at -1 and is
        /// raised by each SignatureVerification step.
        /// </summary>
        private int m_SignatureIndex;

        private delegate void StepPtr(EDocEventArgs e, bool started);
        private delegate void FinishPtr(string msg);

        public frmVerificationProgress()
        {
            InitializeComponent();
            Util.LocalizeForm(this, ttip);
            btnReport.Enabled = false;
        }

        private void frmVerificationProgress_Shown(object sender, EventArgs e)
        {
            StartVerification();
        }

        private void StartVerification()
        {
            lvwSteps.Items.Clear();
            m_SignatureIndex = -1;
            progressBar.Minimum = 0;
            progressBar.Value = 0;
            // One bar unit per completed step: three signatures give 3 × 7 = 21. With no
            // signatures the maximum is 1, so the bar stays valid and Finish fills it.
            progressBar.Maximum = Math.Max(1, Globals.EDocument.Signatures.Count * STEPS_PER_SIGNATURE);
            this.UseWaitCursor = true;
            // Subscribed before the thread starts so the first step is not missed.
            Globals.EDocument.CheckStarted += new EventHandler<EDocEventArgs>(OnStepStart);
            Globals.EDocument.CheckCompleted += new EventHandler<EDocEventArgs>(OnStepFinish);
            m_VerifyThread = new Thread(Verify);
            m_VerifyThread.Start();
        }

        /// <summary>
        /// Runs on m_VerifyThread; the UI is updated through Invoke.
        /// </summary>
        private void Verify()
        {
            string msg;
            try
            {
                ActionResult result = Globals.EDocument.VerifyAll();
                if (result.Status == ActionStatus.Success)
                    msg = Strings.frmVerificationProgress_PackageSuccessfullyVerified;
                else
                    msg = Util.Localize("Signature_Status_" + result.Status) + ": " + result.Localize();
            }
            catch (ThreadAbortException)
            {
                msg = Strings.VerificationAborted;
                // Without ResetAbort the abort would be raised again at the end of this catch
                // block, and Finish would never run.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                msg = Strings.frmVerificationProgress_UnexpectedVerificationError;
                Errors.Handle(this, Strings.Verification_Title, ex);
            }
            finally
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method; this detaches the window from the document whether verification
                // succeeded, failed or was aborted.
                Globals.EDocument.CheckStarted -= new EventHandler<EDocEventArgs>(OnStepStart);
                Globals.EDocument.CheckCompleted -= new EventHandler<EDocEventArgs>(OnStepFinish);
            }
            Finish(msg);
        }

        private void Finish(string msg)
        {
            if (InvokeRequired)
            {
                Invoke(new FinishPtr(Finish), msg);
                return;
            }
            // Clearing the thread marks the run as over, so cancel now closes the window and
            // closing is no longer cancelled.
            m_VerifyThread = null;
            progressBar.Value = progressBar.Maximum;
            lblStatus.Text = msg;
            btnReport.Enabled = Globals.EDocument.VerificationReport != null;
            btnCancel.Text = Strings.All_btnOk;
            this.UseWaitCursor = false;
        }

        void OnStepStart(object sender, EDocEventArgs e)
        {
            ShowStep(e, true);
        }

        void OnStepFinish(object sender, EDocEventArgs e)
        {
            ShowStep(e, false);
        }

        private void ShowStep(EDocEventArgs e, bool started)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits for each step to be shown before
                // verification goes on.
                Invoke(new StepPtr(ShowStep), e, started);
                return;
            }
            if (started)
            {
                // VerifyAll takes the signatures in order, each one wrapped in a SignatureVerification step.
                if (e.Step.Action == EDocActions.SignatureVerification)
                    m_SignatureIndex++;
                // Relies on the first started step being a SignatureVerification, so the index is
                // at least 0 here.
                ListViewItem item = lvwSteps.Items.Add(Globals.EDocument.Signatures[m_SignatureIndex].Name);
                item.SubItems.Add(e.Step.LocalizeAction());
                item.SubItems.Add(Strings.Step_InProgress);
                // The step object itself is kept in the Tag so that its completion event can find
                // this row.
                item.Tag = e.Step;
                item.EnsureVisible();
                lblStatus.Text = e.Step.LocalizeAction();
            }
            else
            {
                // Rows are matched by the same ActionStep instance; SubItems[2] is the Result
                // column.
                foreach (ListViewItem item in lvwSteps.Items)
                {
                    if (item.Tag == e.Step)
                        item.SubItems[2].Text = ResultText(e.Step);
                }
                if (progressBar.Value < progressBar.Maximum)
                    progressBar.Value++;
            }
        }

        internal static string ResultText(ActionStep step)
        {
            // A plain success gives the short success text; any other status or message shows the
            // result's own localized message. frmReport also uses this for its child nodes.
            if (step.Status == ActionStatus.Success && step.Result.Message == EDocMessages.OK)
                return Strings.Step_result_Success;
            return step.Result.Localize();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            try
            {
                frmReport rep = new frmReport();
                rep.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Errors.Handle(this, Strings.ErrorDisplayingReport_Title, ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Abort raises ThreadAbortException in Verify, which reports the aborted message
            // through Finish.
            Thread t = m_VerifyThread;
            // While verification runs the button stops it; afterwards it closes the window.
            if (t != null)
                t.Abort();
            else
                Close();
        }

        private void frmVerificationProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing while verification runs stops it; the window stays open until the thread has ended.
            Thread t = m_VerifyThread;
            if (t != null)
            {
                t.Abort();
                e.Cancel = true;
            }
        }
    }
}
