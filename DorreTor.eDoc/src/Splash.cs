/*
 * Shows a borderless, half-transparent, topmost splash form and closes it from a background
 * thread. Start shows the form and launches WaitThread, which polls two static flags. CanHide
 * allows closing once three seconds have passed, and MustHide closes the form at once. Stop runs
 * the close on the form's thread and clears the shared instance.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DorreTor.eDoc
{
    public class Splash : Form
    {
        /// <summary>
        /// Minimum time in milliseconds that the splash stays up when CanHide is called early.
        /// </summary>
        private const int SPLASH_TIME = 3000;
        private static Splash m_Instance;
        private static bool m_MustHide;
        private static bool m_CanHide;

        private static Thread m_Thread;

        private System.ComponentModel.IContainer components = null;

        private delegate void StopPtr();

        public Splash()
        {
            InitializeComponent();
        }

        private static void WaitThread()
        {
            var stop = DateTime.Now.AddMilliseconds(SPLASH_TIME);

            // Waits until MustHide is set, or until CanHide is set and the deadline has passed.
            // For example, CanHide at 1000 ms still waits until 3000 ms, while CanHide at 5000 ms
            // ends the wait at the next check.
            while (!m_MustHide && (!m_CanHide || DateTime.Now < stop))
                try
                {
                    // The Interrupt calls in CanHide and MustHide end this sleep early, so the
                    // flags are checked again at once.
                    Thread.Sleep(200);
                }
                catch (ThreadInterruptedException)
                {
                }

            m_Instance?.Stop();
        }

        internal static void Start()
        {
            if (null != m_Instance) return;

            // Flags left set by an earlier splash would close this one at once.
            m_MustHide = m_CanHide = false;
            m_Instance = new Splash();
            m_Instance.Show();
            m_Instance.Refresh();
            m_Thread = new Thread(WaitThread);
            m_Thread.Start();
        }

        internal static void CanHide()
        {
            if (null == m_Instance) return;
            m_CanHide = true;
            m_Thread.Interrupt();
        }

        internal static void MustHide()
        {
            if (null == m_Instance) return;

            m_CanHide = true;
            m_MustHide = true;
            m_Thread.Interrupt();
        }

        private void Stop()
        {
            // Stop is reached from the wait thread, so the close is sent to the form's thread. If
            // Invoke throws, Stop tries again every 100 ms.
            if (InvokeRequired)
                try
                {
                    Invoke(new StopPtr(Stop));
                }
                catch
                {
                    Thread.Sleep(100);
                    Stop();
                }
            else
            {
                Close();

                // Clearing the instance lets Start show a new splash.
                m_Instance = null;
            }
        }

        private void Splash_Click(object sender, EventArgs e)
        {
            // Through MustHide, so the waiting thread ends and closes the splash.
            MustHide();
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            SuspendLayout();
            // 
            // Splash
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoSize = true;
            BackColor = System.Drawing.Color.White;
            BackgroundImage = (System.Drawing.Image) resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(654, 280);
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Margin = new System.Windows.Forms.Padding(4);
            MaximumSize = new System.Drawing.Size(654, 280);
            MinimumSize = new System.Drawing.Size(654, 280);
            Name = "Splash";
            Opacity = 0.5D;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            TopMost = true;
            Click += new System.EventHandler(Splash_Click);
            ResumeLayout(false);
        }

        #endregion
    }
}
