/*
 * Runs WinForms test bodies on a fresh STA thread. A Windows Forms timer answers modal dialogs
 * from a queue every 300 ms. When the body ends, the splash is hidden, messages are pumped briefly
 * and every open form is disposed. Run waits up to two minutes and rethrows the body's exception
 * on the caller's thread. Start shows the main window. Field, SetField and Call reach non-public
 * members by reflection, so tests can read and drive state the form does not expose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DorreTor.eDoc;

namespace DorreTor.eDoc.Tests
{
    /// <summary>
    /// Runs a test body on one UI thread. Every dialog that opens over the main window is answered
    /// by pressing the next button named in <c>answers</c> (or closed when none is left) and its
    /// title recorded in <see cref="Dialogs"/>, so a dialog can never hang the run.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Static and cleared at the start of each Run, so after Run returns it holds, in order,
        /// the titles answered during that run.
        /// </summary>
        public static readonly List<string> Dialogs = new List<string>();

        public static void Run(Action body, params string[] answers)
        {
            Dialogs.Clear();
            Exception error = null;
            // Dialogs and the timer need an STA thread with a message loop, so the body gets its
            // own thread and the caller only waits on Join.
            Thread t = new Thread(() =>
            {
                // The queue and timer are created inside the thread, and a Windows Forms timer
                // ticks on the thread that made it, so ShowDialog loops inside body pump the ticks
                // that answer their own dialogs.
                Queue<string> queue = new Queue<string>(answers);
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) => Answer(queue);
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                // After the body, the splash is hidden and 500 ms of messages are pumped so
                // pending ticks and closes finish before the timer is disposed.
                Splash.MustHide();
                Pump(500);
                timer.Dispose();
                // ToList copies the collection first, because disposing a form removes it from
                // Application.OpenForms while it is being walked.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    f.Dispose();
            });
            // The apartment state must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // A body stuck in an unanswered message loop keeps the thread alive; the two-minute
            // limit turns that into a TimeoutException.
            if (!t.Join(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("UI thread blocked");
            // Capture(...).Throw rethrows on the caller's thread with the original stack trace, so
            // the test reports where the body failed.
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Runs on the UI thread from the timer tick; each visible modal form other than a progress
        /// or splash window consumes one answer.
        /// </summary>
        static void Answer(Queue<string> answers)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !f.Modal || f is frmProgress || f is Splash)
                    continue;
                Dialogs.Add(f.Text);
                // Once the queue is empty, name is null and no caption equals it, so the form is
                // closed: Run(body, "Yes") clicks Yes on the first dialog and closes the second.
                string name = answers.Count > 0 ? answers.Dequeue() : null;
                // Mnemonic ampersands are stripped, so a button captioned "&Yes" matches the
                // answer "Yes"; All also searches buttons nested in panels.
                Button button = All(f).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == name);
                if (button != null)
                    button.PerformClick();
                else
                    f.Close();
            }
        }

        /// <summary>
        /// Depth-first: each control is followed by all of its descendants.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>
        /// Keeps processing the current thread's message queue for about ms milliseconds in 20 ms
        /// sleeps, so timers and layout run without a real message loop.
        /// </summary>
        public static void Pump(int ms)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The main window as Program.Main builds it, shown.</summary>
        public static frmMain Start(string file)
        {
            frmMain form = new frmMain(file);
            form.Show();
            // Lets the shown form handle its load and paint messages before the test touches it.
            Pump(300);
            return form;
        }

        public static T Field<T>(this frmMain form, string name) =>
            (T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

        public static void SetField(this frmMain form, string name, object value) =>
            typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);

        /// <summary>
        /// Unlike Field, this resolves on the runtime type and finds public or non-public instance
        /// methods; an overloaded name makes GetMethod throw AmbiguousMatchException.
        /// </summary>
        public static object Call(this object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }
}
