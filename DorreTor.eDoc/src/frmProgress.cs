/*
 * Displays a pop-up progress window that starts a worker thread from its constructor and reflects
 * that thread's reports of maximum, value and current action text. Reports arrive as
 * ProgressChanged events from Globals.EDocument and Globals.Main, which the constructor subscribes
 * to and FormClosing unsubscribes from, while EdocChanged moves the subscription when the document
 * object is replaced. A report raised on another thread is passed back to the UI thread through
 * Invoke before any control is touched. The Stop button disables itself, shows a wait cursor and
 * the aborting message, then aborts the worker thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using DorreTor.eDocLib;

namespace DorreTor.eDoc
{
    public class frmProgress : Form
    {
        #region private fields
        /// <summary>
        /// The worker thread handed to the constructor; the same instance is started there and
        /// aborted by the Stop button.
        /// </summary>
        readonly Thread progressThread;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblAction;
        private ProgressBar progress;
        private Button btnStop;
        private IContainer components = null;
        #endregion private fields

        #region SafeGuiUpdate delegates
        /// <summary>
        /// Each delegate lets its matching method re-call itself on the UI thread through Invoke
        /// when it is reached from another thread.
        /// </summary>
        private delegate void SafelyEnableWaitCursorPtr(bool enabled);
        private delegate void SafelyUpdateLabelPtr(Label lbl, string imageKey, string msg);
        private delegate void ProgressChangedPtr(object sender, ProgressEventArgs e);
        #endregion SafeGuiUpdate delegates

        /// <summary>
        /// public constructor for pop-up progress window
        /// </summary>
        /// <param name="title">window title</param>
        /// <param name="label">initial text of the current action</param>
        /// <param name="t">worker thread to start</param>
        /// <param name="threadParam">parameter passed to the worker thread, or null</param>
        public frmProgress(string title, string label, Thread t, object threadParam)
        {
            
            InitializeComponent();

            Util.LocalizeForm(this);

            progressThread = t;
            Text = title;
            lblAction.Text = label;

            
            // Either source may be null, in which case it is simply not subscribed; FormClosing
            // removes the same handlers.
            if (Globals.EDocument != null)
                Globals.EDocument.ProgressChanged += new EventHandler<ProgressEventArgs>(ProgressChanged);
            if (Globals.Main != null)
                Globals.Main.ProgressChanged += new EventHandler<ProgressEventArgs>(ProgressChanged);

            // The handle exists before the thread starts, so its reports see InvokeRequired and
            // reach the controls through Invoke.
            CreateHandle();

            // start thread. If is this not started, this dialog will be closed immediatelly
            if (threadParam != null)
                progressThread.Start(threadParam);
            else
                progressThread.Start();
        }

        #region EDocument integration

        /// <summary>
        /// Moves the handler from the replaced document to its successor so progress keeps coming
        /// from the current one; a null on either side is skipped.
        /// </summary>
        internal void EdocChanged(EDocument oldDoc, EDocument newDoc)
        {
            if (oldDoc != null)
                oldDoc.ProgressChanged -= ProgressChanged;
            if (newDoc != null)
                newDoc.ProgressChanged += new EventHandler<ProgressEventArgs>(ProgressChanged);
        }

        #endregion EDocument integration

        #region Thread safety methods

        private void ProgressChanged(object sender, ProgressEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the reporting thread until the UI thread has applied the report,
                // so reports are shown in the order they were raised.
                this.Invoke(new ProgressChangedPtr(ProgressChanged), new object[] { sender, e });
            }
            else
            {
                // Exceptions while applying a report are discarded, so they do not travel back
                // through Invoke to the thread that raised it.
                try
                {
                    // nejprve zpracuj např ProgressMaxChanged. ProgressMessageChanged by totiž mohla přetvořit progress
                    // tím že zajistí platnost hodnoty value
                    ProgressMaxChangedEventArgs maxChange = e as ProgressMaxChangedEventArgs;
                    if (maxChange != null)
                    {
                        progress.Maximum = maxChange.max;
                    }
                    ProgressValueChangedEventArgs valueChange = e as ProgressValueChangedEventArgs;
                    if (valueChange != null)
                    {
                        int newValue = valueChange.value;
                        // In increment mode the reported value is a step added to the bar's
                        // current position rather than an absolute position.
                        if (valueChange.increment)
                            newValue += progress.Value;
                        // The maximum grows instead of the value being rejected: with Maximum 100
                        // and Value 40, an increment of 70 gives 110, so Maximum becomes 111 and
                        // Value 110.
                        if (newValue > progress.Maximum)
                            progress.Maximum = newValue + 1;
                        progress.Value = newValue;
                    }
                    ProgressMessageEventArgs messageChanged = e as ProgressMessageEventArgs;
                    if (messageChanged != null)
                    {
                        lblAction.Text = messageChanged.message;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Blokuje mozny vstup uzivatele na formular.
        /// </summary>
        /// <param name="enabled"></param>
        private void SafelyEnableWaitCursor(bool enabled)
        {
            if (this.InvokeRequired)
                this.Invoke(new SafelyEnableWaitCursorPtr(SafelyEnableWaitCursor), new object[] { enabled });
            else
            {
                UseWaitCursor = enabled;
            }
        }

        #endregion Thread safety methods

        /// <summary>
        /// Unsubscribing keeps the event sources from calling into, and holding on to, the closed
        /// form.
        /// </summary>
        private void frmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Globals.EDocument != null)
                Globals.EDocument.ProgressChanged -= ProgressChanged;
            if (Globals.Main != null)
                Globals.Main.ProgressChanged -= ProgressChanged;
        }


        #region GUI synchronization methods

        /// <summary>
        /// A null msg leaves the text unchanged while the image key and visibility are still
        /// applied.
        /// </summary>
        private void SafelyUpdateLabel(Label lbl, string imageKey, string msg)
        {
            if (lbl.InvokeRequired)
                lbl.Invoke(new SafelyUpdateLabelPtr(SafelyUpdateLabel), new object[] { lbl, imageKey, msg });
            else
            {
                lbl.ImageKey = imageKey;
                if (msg != null)
                {
                    // Text without a leading space gets five spaces in front, for example
                    // "Aborting" becomes "     Aborting"; text already starting with a space is
                    // kept as is.
                    if (!msg.StartsWith(" "))
                        msg = "     " + msg;
                    lbl.Text = msg;
                }

                lbl.Visible = true;
            }
        }

        #endregion GUI synchronization methods

        /// <summary>
        /// The button is disabled first so a second click cannot start another abort while this one
        /// runs.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            Util.SafelyEnableControl(btnStop, false);
            SafelyEnableWaitCursor(true);
            SafelyUpdateLabel(lblAction, null, Strings.AbortingCurrentOperation);
            progressThread.Abort();
            SafelyEnableWaitCursor(false);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The label row takes the spare height, with the progress bar and the right-aligned Stop
        /// button below; ControlBox is off, so the title bar has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmProgress));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.lblAction = new Label();
            this.progress = new ProgressBar();
            this.btnStop = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.lblAction, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progress, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnStop, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new Padding(10);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(443, 157);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblAction
            // 
            this.lblAction.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblAction, 2);
            this.lblAction.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.lblAction.Location = new Point(13, 10);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new Size(36, 13);
            this.lblAction.TabIndex = 0;
            this.lblAction.Text = "action";
            // 
            // progress
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.progress, 2);
            this.progress.Dock = DockStyle.Fill;
            this.progress.Location = new Point(13, 82);
            this.progress.Margin = new Padding(3, 10, 3, 10);
            this.progress.Name = "progress";
            this.progress.Size = new Size(417, 23);
            this.progress.TabIndex = 1;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnStop.Location = new Point(335, 118);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(95, 26);
            this.btnStop.TabIndex = 2;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // frmProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(443, 157);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.Icon = ((Icon)(resources.GetObject("simatokenicon")));
            this.Name = "frmProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmProgress";
            this.FormClosing += new FormClosingEventHandler(this.frmProgress_FormClosing);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
