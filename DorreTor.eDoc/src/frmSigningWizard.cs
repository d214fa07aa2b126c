/*
 * Runs a four-page signing wizard: choose a signature type and level, pick a signing certificate,
 * optionally pick a timestamp certificate, then review and sign. The page panels are indexed by
 * the PAGE_ constants, and Next and Back step through that index while skipPage hides the
 * timestamp page for the Basic level. Choices collect in m_SigOptions and, for template types, in
 * m_SignatureProperties, and the last type, level and certificates are saved to Settings so the
 * next run preselects them. Signing calls Globals.EDocument.Sign on a worker thread, and its
 * CheckStarted/CheckCompleted events drive the progress bar and status label through Invoke-based
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using DorreTor.Certificates;
using DorreTor.eDocLib;
using DorreTor.eDoc.Properties;

namespace DorreTor.eDoc
{
    public partial class frmSigningWizard : Form
    {
        private static readonly Color INVALID_FIELD_COLOR =
            Color.Red;

        /// <summary>
        /// Page indexes used for both m_Panels and skipPage, so their order must match the panel
        /// array built in the constructor and the order Next walks through.
        /// </summary>
        private const int PAGE_SIGTYPE = 0;
        private const int PAGE_SELECTCERT = 1;
        private const int PAGE_TIMESTAMP = 2;
        private const int PAGE_SIGNING = 3;

        /// <summary>
        /// Level buttons in the order Basic, Timestamped, Verified. The saved LastSigLevel integer
        /// is used as an index into this array, so the order must match SignatureLevel's integer
        /// values.
        /// </summary>
        private RadioButton[] rbLevel;

        private Panel[] m_Panels;

        private List<SignatureType> m_SigTypes =
            new List<SignatureType>();
        /// <summary>
        /// Built only when simple signing is allowed or there are no custom types; otherwise it
        /// stays null and no type compares equal to it in the SigType setter.
        /// </summary>
        private SignatureType m_SimpleSignature;
        private SignatureOptions m_SigOptions =
            new SignatureOptions();
        private SignatureType m_SignatureType = null;

        private SignatureProperties m_SignatureProperties = null;

        private int currentPageNumber = 0;

        /// <summary>
        /// Only the timestamp entry is ever set here, to true when the level is Basic, so Next and
        /// Back step over that page.
        /// </summary>
        private bool[] skipPage = new bool[4];
        private bool[] pageReady = new bool[4];

        /// <summary>
        /// Non-null only while Sign runs; btnDetails_Click uses this to choose between stopping the
        /// signing and showing error details.
        /// </summary>
        private Thread m_SignThread = null;
        private string m_ErrDetail;

        private const string ExtendedKeyUsageOid =
            "2.5.29.37";

        private const string ClientAuthenticationOid =
            "1.3.6.1.5.5.7.3.2";

        private SignatureType SigType
        {
            get
            {
                return m_SignatureType;
            }
            // Re-enables all three level buttons first, so moving from a restrictive type to the
            // simple signature frees every level again.
            set
            {
                // Returns early for the same type, so the user's edited property values are not
                // thrown away by a repeated selection.
                if (m_SignatureType == value)
                    return;
                m_SignatureType = value;
                rbBasic.Enabled = rbTimestamped.Enabled = rbVerified.Enabled = true;
                if (value == m_SimpleSignature)
                {
                    m_SignatureProperties = null;
                }
                else
                {
                    // A fresh SignatureProperties object for each change of type, so values typed
                    // for one template are not carried over to another.
                    m_SignatureProperties = new SignatureProperties(value);
                    rbBasic.Enabled = m_SignatureType.basic_sig_allowed;
                    rbTimestamped.Enabled = m_SignatureType.timestamped_sig_allowed;
                    rbVerified.Enabled = m_SignatureType.verified_sig_allowed;
                }
                // If the checked level was just disabled by this type, the selection moves to the
                // first enabled level.
                MoveSelectionFromDisabledButton();
            }
        }

        public frmSigningWizard(SignatureTypes signatures)
        {
            InitializeComponent();
            this.Owner = Globals.Main;
            m_Panels = new Panel[] {
                    panelStepSigType, panelStepSelectCert,
                    panelStepTimestamp, panelStepProgress };
            rbLevel = new RadioButton []{
                rbBasic, rbTimestamped, rbVerified };

            DorreTor.eDoc.Util.LocalizeForm(this);

            // A null signatures argument or a null customTypes list leaves the type list empty,
            // which forces the simple signature in below.
            if (signatures != null && signatures.customTypes != null)
            {
                foreach (SignatureType t in signatures.customTypes)
                {
                    m_SigTypes.Add(t);
                }
            }

            // This keeps the type list non-empty: with no custom types, the simple signature is
            // always offered.
            if ((signatures != null && signatures.simpleSignatureAllowed) ||
                m_SigTypes.Count == 0)
            {
                m_SimpleSignature = new SignatureType();
                m_SimpleSignature.name = Strings.SimpleSignature;
                m_SigTypes.Add(m_SimpleSignature);
            }
            // The type page is filled here because the constructor is the only place that prepares
            // it; later visits through Back reuse the same radio buttons.
            PreparePage(PAGE_SIGTYPE);
            SwitchToPage(PAGE_SIGTYPE);
        }



        /// <summary>
        /// Fills a page just before it is shown. Only the type and signing pages need work; the
        /// certificate pages fill themselves through their own refresh events.
        /// </summary>
        private void PreparePage(int page)
        {
            switch (page)
            {
                case PAGE_SIGTYPE:
                    FillSigTypes();
                    break;

                case PAGE_SELECTCERT:
                    break;

                case PAGE_TIMESTAMP:
                    break;

                case PAGE_SIGNING:
                    ReviewSelection();
                    // Next stays disabled on the signing page until Sign's finally block enables
                    // it as the Finish button.
                    this.btnNext.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the rows level, type, each template property with its current value, signing
        /// certificate subject and, when set, TSA certificate subject. It relies on a signing
        /// certificate having been chosen, which the certificate page enforces by keeping Next
        /// disabled until then.
        /// </summary>
        private void ReviewSelection()
        {
            this.lvReview.Items.Clear();
            this.lvReview.Items.Add(new ListViewItem(new string[] {
                Strings.signReview_SigLevel,
                Util.Localize(
                "siglevel_" + m_SigOptions.Level.ToString())}));
            this.lvReview.Items.Add(new ListViewItem(new string[] {
                Strings.signReview_SigType, m_SignatureType.name }));

            if (m_SignatureType.properties != null)
            {
                foreach (TemplateProperty prop
                    in m_SignatureType.properties)
                {
                    // m_SignatureProperties is non-null here because the SigType setter creates it
                    // for every type other than the simple signature.
                    this.lvReview.Items.Add(new ListViewItem(new string[] {
                        prop.name, m_SignatureProperties[prop.name] }));
                }
            }
            this.lvReview.Items.Add(new ListViewItem(new string[] {
                Strings.signReview_SigningCert,
                 m_SigOptions.SigningCertificate.Subject}));
            if (m_SigOptions.TsaCertificate != null)
            {
                this.lvReview.Items.Add(new ListViewItem(new string[] {
                Strings.signReview_TsaCert,
                 m_SigOptions.TsaCertificate.Subject}));
            }
            // Column 0 fits its content and column 1 takes the rest minus 5 pixels; with a
            // 567-pixel client width and a 120-pixel first column, the value column becomes 442.
            this.lvReview.Columns[0].
                AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            this.lvReview.Columns[1].Width = this.lvReview.ClientSize.Width -
                this.lvReview.Columns[0].Width - 5;
        }


        /// <summary>
        /// Rebuilds the editable property grid for the current type. Each row holds the property's
        /// description, its default value in the second column and the TemplateProperty in Tag,
        /// which the edit handlers read back.
        /// </summary>
        private bool GeneratePropList()
        {
            lvSigProps.Items.Clear();
            // Editor controls from the previous type are removed too, since each editable row
            // added its own control to the list view.
            lvSigProps.Controls.Clear();
            if (this.SigType == null ||
                this.SigType.properties == null ||
                this.SigType.properties.Length == 0)
            {
                // With no properties the list is disabled and left empty.
                lvSigProps.Enabled = false;
                return false;
            }
            lvSigProps.Enabled = true;
            bool doGrayBackground = false;
            foreach (TemplateProperty prop in this.SigType.properties)
            {
                string propName = prop.description;
                ListViewItem lvi = new ListViewItem(propName);
                lvi.Tag = prop;
                lvSigProps.Items.Add(lvi);
                if (prop.@readonly)
                {
                    lvi.ImageIndex = 6;
                }
                else
                {
                    lvi.ImageIndex = 0;
                    // Editable rows get a hidden editor registered with the list view: a drop-down
                    // list limited to the choice values when the property has choices, otherwise a
                    // text box.
                    Control c;
                    if (prop.choice != null)
                    {
                        ComboBox list = new ComboBox();
                        foreach (string s in prop.choice.value)
                        {
                            list.Items.Add(s);
                        }
                        list.DropDownStyle = ComboBoxStyle.DropDownList;
                        c = list;
                    }
                    else
                    {
                        c = new TextBox();
                    }
                    c.Visible = false;
                    c.Text = prop.defaultValue;
                    lvSigProps.Controls.Add(c);
                    lvSigProps.AddEditor(lvi, c);
                }

                ListViewItem.ListViewSubItem sub =
                    new ListViewItem.ListViewSubItem();
                sub.Text = prop.defaultValue;
                lvi.SubItems.Add(sub);

                // A default value that fails validation is shown in red at once, and
                // CheckAllProperties will keep Next disabled until it is fixed.
                if (!prop.IsValid(prop.defaultValue))
                    lvi.ForeColor = Color.Red;

                // Alternates the row background: the first row stays white, the second is gray,
                // and so on.
                if (doGrayBackground)
                    lvi.BackColor = Color.WhiteSmoke;
                doGrayBackground = !doGrayBackground;
            }
            return true;
        }

        #region Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Creates one radio button per signature type inside grpSigType, stacked downward from
        /// (20, 25) with 5 pixels between buttons. Each button's Tag holds its SignatureType, which
        /// SigTypeChange reads.
        /// </summary>
        private void FillSigTypes()
        {
            Point offs = new Point(20, 25);
            RadioButton rb0 = null;
            int n = 0;
            foreach (SignatureType sigType in this.m_SigTypes)
            {
                RadioButton rb = new RadioButton();
                rb.AutoSize = true;
                rb.Location = offs;
                rb.Name = "rbSigType" + n.ToString();
                rb.TabIndex = n;
                rb.TabStop = true;
                rb.Text = sigType.name;
                rb.UseVisualStyleBackColor = true;
                rb.Tag = sigType;
                rb.CheckedChanged += new EventHandler(SigTypeChange);
                this.grpSigType.Controls.Add(rb);
                offs.Offset(0, rb.Height + 5);
                // rb0 starts as the first button and is replaced by the button whose name matches
                // the saved LastSigType, so some type is always checked.
                if (rb0 == null)
                    rb0 = rb;
                // Each button is added to the group before it is checked, so the usual
                // radio-button exclusion within the group applies and CheckedChanged runs
                // SigTypeChange.
                if (Settings.Default.LastSigType == sigType.name)
                {
                    rb.Checked = true;
                    rb0 = rb;
                }
                n++;
            }
            if (rb0 != null)
                rb0.Checked = true;
            // An out-of-range saved level throws on the array index and is ignored, leaving the
            // designer's Basic choice.
            try
            {
                int sigLevel = Settings.Default.LastSigLevel;
                rbLevel[sigLevel].Checked = true;
                // Set directly because checking an already checked button raises no
                // CheckedChanged, so rbLevel_CheckedChanged would not update the skip flag.
                skipPage[PAGE_TIMESTAMP] = sigLevel == (int)SignatureLevel.Basic;
            }
            catch { }
            MoveSelectionFromDisabledButton();

        }

        /// <summary>
        /// If a checked level button is disabled, checks the first enabled one in the order Basic,
        /// Timestamped, Verified. When none is enabled, nothing changes.
        /// </summary>
        private void MoveSelectionFromDisabledButton()
        {
            foreach (RadioButton rb in this.rbLevel)
            {
                if (rb.Checked && !rb.Enabled)
                {
                    foreach (RadioButton rb2 in this.rbLevel)
                        if (rb2.Enabled)
                        {
                            rb2.Checked = true;
                            break;
                        }
                }

            }
        }

        private void SigTypeChange(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Both the button being unchecked and the one being checked raise CheckedChanged; only
            // the newly checked one is handled.
            if (rb == null || !rb.Checked)
                return;
            this.SigType = rb.Tag as SignatureType;
            GeneratePropList();
            // The chosen name is saved at once, so FillSigTypes can preselect it next time.
            Settings.Default.LastSigType = this.SigType.name;
            this.btnNext.Enabled = CheckAllProperties();
        }

        /// <summary>
        /// On the signing page the button reads Finish and closes the form. Otherwise the page
        /// index moves forward past skipped pages; from page 1 with the Basic level, index 2 is
        /// skipped and it stops at 3.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (this.currentPageNumber == PAGE_SIGNING)
                this.Close();
            else
            {
                while (skipPage[++this.currentPageNumber]) ;
                PreparePage(this.currentPageNumber);
                SwitchToPage(this.currentPageNumber);
            }
        }

        /// <summary>
        /// Wires the document's step events to this form before starting the worker, and turns the
        /// Details button into a Stop button while signing runs.
        /// </summary>
        private void SignDocument()
        {
            this.UseWaitCursor = true;
            Globals.EDocument.CheckStarted +=
                new EventHandler<EDocEventArgs>(OnActionStart);
            Globals.EDocument.CheckCompleted +=
                new EventHandler<EDocEventArgs>(OnActionFinish);
            this.progressBar.Minimum = 0;
            // The bar's range is reset here, and OnActionFinish adds one for each finished step.
            this.progressBar.Maximum = 9;
            this.progressBar.Value = 0;
            this.btnNext.Enabled = false;
            btnDetailsOrInterrupt.Visible = true;
            btnDetailsOrInterrupt.Enabled = true;
            btnDetailsOrInterrupt.Text = Strings.All_btnStop;
            // The status label may still be hidden: its handle is made here, so the sign thread's updates go through Invoke.
            IntPtr statusHandle = lblStatus.Handle;
            m_SignThread = new Thread(Sign);
            m_SignThread.Start();
        }

        /// <summary>
        /// Looks up a label named "lbl" plus the action name anywhere inside the progress page. It
        /// returns null when none is found or the match is not a Label.
        /// </summary>
        private Label CurrentActionLabel(EDocActions action)
        {
            string label = "lbl" + action.ToString();
            Control[] controls = this.panelStepProgress.Controls.Find(label, true);
            if (controls == null || controls.Length == 0)
                return null;
            return controls[0] as Label;
        }

        delegate void SafelyMoveProgressPtr(
            ProgressBar bar, int val, bool relative);

        /// <summary>
        /// Can be called from any thread: off the UI thread it calls itself again through Invoke. A
        /// relative move adds to the current value, and the result is clamped to the bar's range;
        /// with Value 9 and Maximum 9, a +1 stays 9.
        /// </summary>
        private void SafelyMoveProgress(ProgressBar bar, int val, bool relative)
        {
            if (bar.InvokeRequired)
                bar.Invoke(new SafelyMoveProgressPtr(SafelyMoveProgress),
                bar, val, relative);
            else
            {
                if (relative)
                    val += bar.Value;
                if (val < bar.Minimum)
                    val = bar.Minimum;
                if (val > bar.Maximum)
                    val = bar.Maximum;
                bar.Value = val;
            }
        }

        delegate void SafelyUpdateLabelPtr(
            Label lbl, ActionStatus imageKey, string msg, string ttipVal);

        /// <summary>
        /// Thread-safe status update in the same Invoke pattern. The image key is the ActionStatus
        /// name, looked up in the label's image list, and a null message or tooltip leaves that
        /// part unchanged.
        /// </summary>
        private void SafelyUpdateLabel(Label lbl, ActionStatus imageKey,
            string msg, string ttipVal)
        {
            if (lbl.InvokeRequired)
                lbl.Invoke(new SafelyUpdateLabelPtr(SafelyUpdateLabel),
                    lbl, imageKey, msg, ttipVal);
            else
            {
                lbl.ImageKey = imageKey.ToString();
                if (msg != null)
                {
                    // Five leading spaces keep the text clear of the left-aligned icon; text that
                    // already starts with a space is taken as padded.
                    if (!msg.StartsWith(" "))
                        msg = "     " + msg;
                    lbl.Text = msg;
                }
                if (ttipVal != null)
                    ttip.SetToolTip(lbl, ttipVal);
                lbl.Visible = true;
            }
        }

        /// <summary>
        /// Runs on the signing thread once the template-signature step finishes. It fills the bar,
        /// then on a failure other than a TSA abort turns the button back into Details and keeps
        /// the localized result in m_ErrDetail for btnDetails_Click.
        /// </summary>
        private void OnCreateSignatureFinish(ActionResult result)
        {
            SafelyMoveProgress(progressBar, progressBar.Maximum, false);
            string msg = Util.Localize("Sign_result_" + result.Status.ToString());
            if (result.Status != ActionStatus.Success)
            {
                if (result.Message == EDocMessages.USER_ABORTED_TSA)
                {
                    SafelyUpdateLabel(lblStatus, ActionStatus.UserAction,
                        Strings.SigningAborted, "");
                    Util.SafelyShowControl(btnDetailsOrInterrupt, false);
                }
                else
                {
                    Util.SafelyShowControl(btnDetailsOrInterrupt, true);
                    Util.SafelySetText(btnDetailsOrInterrupt, Strings.frmSigningWizard_btnDetails);
                    m_ErrDetail = result.Localize();
                }
            }
            else
            {
                Util.SafelyShowControl(btnDetailsOrInterrupt, false);
            }
            SafelyUpdateLabel(lblStatus, result.Status, msg, result.Localize());
            this.Invoke(new MethodInvoker(delegate { this.UseWaitCursor = false; }));
        }

        void OnActionStart(object sender, EDocEventArgs e)
        {
            // The template-signature step restarts the bar from zero.
            if (e.Step.Action == EDocActions.CreateSignatureFromTemplateFile)
            {
                SafelyMoveProgress(progressBar, 0, false);
            }
            SafelyUpdateLabel(lblStatus, ActionStatus.UserAction, e.Step.LocalizeAction(), "");
        }

        void OnActionFinish(object sender, EDocEventArgs e)
        {
            // Each finished step advances the bar by one, clamped at the maximum.
            SafelyMoveProgress(progressBar, 1, true);
            string detail = e.Step.Result.Localize();
            SafelyUpdateLabel(lblStatus, e.Step.Status, e.Step.LocalizeAction(), detail);
            if (e.Step.Action == EDocActions.CreateSignatureFromTemplateFile)
            {
                OnCreateSignatureFinish(e.Step.Result);
            }
        }

        /// <summary>
        /// Moves back to the nearest page that is not skipped; from page 3 with the Basic level it
        /// lands on page 1. From page 0 the index becomes -1 and nothing happens.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            int newPage = this.currentPageNumber;
            do
            {
                newPage--;
            }
            while (newPage >= 0 && skipPage[newPage]);
            if (newPage >= 0)
                SwitchToPage(newPage);
        }

        /// <summary>
        /// All step panels are docked to fill the same area, so only the chosen one is left visible
        /// and brought to the front.
        /// </summary>
        private void ShowPage(int pageNumber)
        {
            m_Panels[pageNumber].Visible = true;
            m_Panels[pageNumber].Location = new Point(0, 0);
            m_Panels[pageNumber].BringToFront();
            for (int i = 0; i < m_Panels.Length; i++)
                if (i != pageNumber)
                    m_Panels[i].Visible = false;
        }

        /// <summary>
        /// Resets the button texts, then shows Back only when some earlier page is not skipped, and
        /// enables Next only when the target page's input is complete. currentPageNumber is updated
        /// here as well, so Back can also use this method.
        /// </summary>
        private void SwitchToPage(int newPageNumber)
        {
            btnNext.Text = Strings.frmSigningWizard_btnNext;
            btnBack.Visible = false;
            AcceptButton = btnNext;
            for (int i = 0; i < newPageNumber; i++)
                if (!skipPage[i])
                    btnBack.Visible = true;
            switch (newPageNumber)
            {
                case PAGE_SIGTYPE:
                    btnNext.Enabled = CheckAllProperties();
                    break;
                case PAGE_SELECTCERT:
                    btnNext.Enabled = certListSign.CurrentCert != null;
                    break;
                case PAGE_TIMESTAMP:
                    btnNext.Enabled = certListTsa.CurrentCert != null;
                    break;
                case PAGE_SIGNING:
                    btnNext.Text = Strings.frmSigningWizard_btnFinish;
                    btnNext.Enabled = false;
                    // On the last page Enter starts signing instead of pressing the disabled
                    // Finish button.
                    AcceptButton = btnStart;
                    break;
            }
            ShowPage(currentPageNumber = newPageNumber);
        }

        /// <summary>
        /// Shows a modal error naming the property, formatted into the localized message.
        /// </summary>
        private void MandatoryParameteMissingError(string propertyName)
        {
            string msg = string.Format(Strings.frmSigningWizard_MandatoryParameterMissing,
                propertyName);
            MessageBox.Show(this,
                msg,
                Strings.frmSigningWizard_MandatoryParametersCheck,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Worker-thread body. The finally block still runs after an abort or an error, so Next is
        /// always re-enabled as Finish and the event handlers are always removed.
        /// </summary>
        private void Sign()
        {
            try
            {
                Globals.EDocument.Sign(this.m_SigOptions,
                    this.m_SignatureProperties);
            }
            catch (ThreadAbortException threadAbortException)
            {
                SafelyUpdateLabel(lblStatus, ActionStatus.UserAction,
                    Strings.SigningAborted, "");
                Util.SafelyShowControl(btnDetailsOrInterrupt, false);
            }
            catch (Exception ex)
            {
                Errors.Handle(this,
                    Strings.frmSigningWizard_ErrorCreatingSignature, ex);
            }
            finally
            {
                Util.SafelyEnableControl(btnNext, true);
                this.Invoke(new MethodInvoker(delegate
                {
                    this.AcceptButton = btnNext;
                    this.UseWaitCursor = false;
                }));
                // Removing with new delegate objects works because delegates with the same target
                // and method compare equal.
                Globals.EDocument.CheckStarted -=
                    new EventHandler<EDocEventArgs>(OnActionStart);
                Globals.EDocument.CheckCompleted -=
                    new EventHandler<EDocEventArgs>(OnActionFinish);
                // Clearing this turns the Details button back from Stop to showing error details.
                m_SignThread = null;
            }
        }

        #endregion

        /// <summary>
        /// Blocks editing of read-only rows and of rows without a TemplateProperty in Tag.
        /// </summary>
        private void lvSigProps_BeginEdit(object source,
            EditableListView.EditEventArgs args)
        {
            TemplateProperty prop = args.EditItem.Tag as TemplateProperty;
            if (prop == null || prop.@readonly)
            {
                args.CancelEdit = true;
            }
        }

        private void lvSigProps_EndEdit(object source,
            EditableListView.EditEventArgs args)
        {
            TemplateProperty prop =
                args.EditItem.Tag as TemplateProperty;
            if (prop != null)
            {
                try
                {
                    // If storing the value throws, the edit is cancelled and the row colour is
                    // left as it was.
                    this.m_SignatureProperties[prop.name] = args.Value;
                    if (prop.IsValid(args.Value))
                    {
                        args.EditItem.ForeColor = Color.Black;
                    }
                    else
                    {
                        args.EditItem.ForeColor = Color.Red;
                    }
                }
                catch
                {
                    args.CancelEdit = true;
                }
            }
            // Next is re-evaluated after every edit, since one edit can make all properties valid
            // or invalid.
            this.btnNext.Enabled = CheckAllProperties();
        }

        /// <summary>
        /// True when the type has no properties; otherwise false at the first property whose
        /// current value fails IsValid.
        /// </summary>
        private bool CheckAllProperties()
        {
            if (this.m_SignatureType.properties == null)
                return true;
            foreach (TemplateProperty prop
                in this.m_SignatureType.properties)
            {
                if (!prop.IsValid(
                    this.m_SignatureProperties[prop.name]))
                    return false;
            }
            return true;
        }

        private void rbLevel_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked)
                return;
            // The button's Tag holds the level name; if it does not parse, the earlier level stays
            // and is saved again below.
            try
            {
                this.m_SigOptions.Level =
                    (SignatureLevel)Enum.Parse(typeof(SignatureLevel),
                    rb.Tag.ToString());
            }
            catch { }
            Settings.Default.LastSigLevel = (int)this.m_SigOptions.Level;
            skipPage[PAGE_TIMESTAMP] = this.m_SigOptions.Level == SignatureLevel.Basic;
        }

        /// <summary>
        /// Cancel, Back and Start stay disabled after signing; only Sign's finally re-enables Next,
        /// so the form is then closed through Finish.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            btnNext.Enabled = false;
            btnBack.Enabled = false;
            btnStart.Enabled = false;
            SignDocument();
        }

        private void certListSign_RefreshClicked(object source, EventArgs args)
        {
            bool validOnly = true;
            // The default X509Store is the current user's personal store. Only certificates valid
            // now and passing validation are considered, and only those accepted by
            // IsRightUsageSigning are listed.
            X509Store store = new X509Store();
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection Col = store.Certificates.Find(
                X509FindType.FindByTimeValid, DateTime.Now, validOnly);
            X509Certificate2Enumerator enu = Col.GetEnumerator();
            while (enu.MoveNext())
            {
                X509Certificate2 cert = enu.Current;
                if (SignatureHelper.IsRightUsageSigning(cert))
                {
                    this.certListSign.AddCertToList(cert);
                }
            }
        }

        /// <summary>
        /// Takes one certificate; it matches both SetCurrentSignCert and SetCurrentTsaCert.
        /// </summary>
        private delegate void SetCurrentCertDelegate(X509Certificate2 cert);

        private void SetCurrentSignCert(X509Certificate2 cert)
        {
            this.certListSign.CurrentCert = cert;
        }

        private void SetCurrentTsaCert(X509Certificate2 cert)
        {
            this.certListTsa.CurrentCert = cert;
        }

        /// <summary>
        /// Same search as for the signing list, but filtered by IsRightUsageAuthentication for the
        /// timestamp list.
        /// </summary>
        private void certListTsa_RefreshClicked(object source, EventArgs args)
        {
            bool validOnly = true;
            X509Store store = new X509Store();
            store.Open(OpenFlags.OpenExistingOnly);
            X509Certificate2Collection Col = store.Certificates.Find(
                X509FindType.FindByTimeValid, DateTime.Now, validOnly);
            X509Certificate2Enumerator enu = Col.GetEnumerator();
            while (enu.MoveNext())
            {
                X509Certificate2 cert = enu.Current;
                if (SignatureHelper.IsRightUsageAuthentication(cert))
                {
                    this.certListTsa.AddCertToList(cert);
                }
            }
        }

        /// <summary>
        /// The selection goes straight into the signing options, and its serial number is saved so
        /// the next refresh reselects it.
        /// </summary>
        private void certListSign_SelectionChanged(object sender, EventArgs e)
        {
            this.m_SigOptions.SigningCertificate = this.certListSign.CurrentCert;
            Settings.Default.LastCert = this.certListSign.SelectedSerialNumber;
            this.btnNext.Enabled = (certListSign.CurrentCert != null);
        }

        private void certListTsa_SelectionChanged(object sender, EventArgs e)
        {
            this.m_SigOptions.TsaCertificate = this.certListTsa.CurrentCert;
            Settings.Default.LastTsaCert = this.certListTsa.SelectedSerialNumber;
            btnNext.Enabled = (certListTsa.CurrentCert != null);
        }


        /// <summary>
        /// While the worker runs, this button is Stop and the abort is requested from a separate
        /// short-lived thread; afterwards it shows any stored error detail.
        /// </summary>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            if (this.m_SignThread != null)
            {
                Thread killer = new Thread(KillerThread);
                killer.Start();
            }
            else if (this.m_ErrDetail != null)
            {
                MessageBox.Show(this, m_ErrDetail,
                    Strings.Sign_Title, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Any exception is ignored, including the case where Sign has already finished and cleared
        /// m_SignThread before this thread runs.
        /// </summary>
        private void KillerThread()
        {
            try
            {
                m_SignThread.Abort();
            }
            catch { }
        }

        /// <summary>
        /// After the list is filled, the certificate whose serial number was saved last time is
        /// reselected.
        /// </summary>
        private void certListSign_RefreshFinished(object sender, EventArgs e)
        {
            this.certListSign.SelectCertificate(
                Settings.Default.LastCert);
        }

        private void certListTsa_RefreshFinished(object sender, EventArgs e)
        {
            this.certListTsa.SelectCertificate(
                Settings.Default.LastTsaCert);
        }
    }
}
