using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorreTor.eDocLib;

namespace eSigner.Tests
{
    /// <summary>Runs eSigner's Main form as Program starts it, on a UI thread, and reaches its members.</summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        // One UI thread for every test: Mono's WindowsFormsSynchronizationContext posts to the first thread that used it.
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            Thread t = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action a in queue.GetConsumingEnumerable())
                    a();
            });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        /// <summary>Runs the body on the UI thread with a fresh working folder (Program's folders in it) as the current one.</summary>
        public static void Run(Action<string> body)
        {
            string work = Path.Combine(Path.GetTempPath(), "eSigner.Tests", Guid.NewGuid().ToString("N"));
            foreach (string folder in new[] { "Document", "Resources", "Content", "temp" })
                Directory.CreateDirectory(Path.Combine(work, folder));
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try
                    {
                        Directory.SetCurrentDirectory(work);
                        // Mono's file dialogs open in the last folder they saw, which an earlier test deleted
                        typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", work });
                        body(work);
                    }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            Directory.Delete(work, true);
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>Shows Main (with the file, as from the command line) and waits until its verification is done.</summary>
        public static Main Show(string file = null)
        {
            Main main = file == null ? new Main() : new Main(file);
            main.Show();
            return Idle(main);
        }

        public static Main Idle(Main main)
        {
            var worker = Get<System.ComponentModel.BackgroundWorker>(main, "bgwVerifyDoc");
            DateTime end = DateTime.Now.AddSeconds(60);
            do { Application.DoEvents(); Thread.Sleep(20); } while (worker.IsBusy && DateTime.Now < end);
            Application.DoEvents();
            return main;
        }

        public static object Call(object o, string name, params object[] args)
        {
            try { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, Any) == null)
                t = t.BaseType;
            return (T)t.GetField(name, Any).GetValue(o);
        }

        /// <summary>The document grid's rows: shown name and the path of the file behind it.</summary>
        public static List<string[]> Files(Main main) =>
            Get<DataGridView>(main, "gDocument").Rows.Cast<DataGridViewRow>().Select(r => new[] { r.Cells["fileName"].Value.ToString(), r.Cells["name"].Value.ToString() }).ToList();

        /// <summary>An .eimza written by the library, holding files named as given with the text "content of NAME".</summary>
        public static string Eimza(string folder, params string[] names)
        {
            string path = Path.Combine(folder, "doc.eimza");
            using (EDocument doc = new EDocument(new OpenXMLStorageProvider()))
            {
                foreach (string name in names)
                {
                    File.WriteAllText(Path.Combine(folder, name), "content of " + name);
                    doc.AddFile(Path.Combine(folder, name));
                }
                doc.Save(path);
            }
            return path;
        }
    }

    /// <summary>Answers the modal dialogs Mono's Windows Forms shows while it lives: folder and file dialogs get the path, message boxes their first button.</summary>
    sealed class Answers : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Answers(string path)
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(Ui.Get<string>(f, "msgbox_text"));
                        Ui.Get<Button[]>(f, "buttons")[0].PerformClick();
                    }
                    else if (f.GetType().Name == "DialogForm")
                    {
                        CommonDialog dialog = Ui.Get<CommonDialog>(f, "owner");
                        if (dialog is FileDialog)
                        {
                            Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                            Ui.Get<Button>(dialog, "openSaveButton").PerformClick();
                        }
                        else
                        {
                            dialog.GetType().GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, path);
                            f.DialogResult = DialogResult.OK;
                        }
                    }
                }
            };
            timer.Start();
        }

        public void Dispose() => timer.Dispose();
    }
}
