/*
 * Exercises the main form end to end: each test builds frmMain with Ui.Start, from an empty path,
 * the sample template or a saved .edoc, then calls its private handlers by name through Call,
 * reads its controls through Field and checks them together with the shared Globals.EDocument.
 * xUnit makes a new instance for each test, so each test gets its own temporary folder holding
 * a.txt and b.txt; the constructor creates it and Dispose deletes it. After Ui.Run each test
 * compares Ui.Dialogs with the Strings titles it expects, or checks that it is empty. Some tests
 * change Settings.Default and leave the change in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DorreTor.eDoc.Properties;
using DorreTor.eDocLib;
using Xunit;

namespace DorreTor.eDoc.Tests
{
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// A GUID without hyphens gives every test instance a folder of its own, so repeated or
        /// parallel runs never share files.
        /// </summary>
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "edoc-ui-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The path is built from the current TemplateFolder setting on each use, so it follows
        /// whatever that setting holds at call time.
        /// </summary>
        static string SamplePath => Path.Combine(Settings.Default.TemplateFolder, "Sample.edot");

        public MainFormTests()
        {
            Directory.CreateDirectory(m_Dir);
            File.WriteAllText(Path.Combine(m_Dir, "a.txt"), "first file");
            File.WriteAllText(Path.Combine(m_Dir, "b.txt"), "second file");
        }

        public void Dispose() => Directory.Delete(m_Dir, true);

        /// <summary>
        /// Parses the template again on every call; the tests call it whenever they need the
        /// sample's id or description and keep no shared instance.
        /// </summary>
        static EdocTemplate Sample()
        {
            using (Stream s = File.OpenRead(SamplePath))
                return eDocUtil.LoadTemplate(s);
        }

        /// <summary>
        /// The as-cast skips rows whose Tag is not a TemplateProperty, and First throws when no row
        /// has the name, which fails the test.
        /// </summary>
        static ListViewItem Property(frmMain form, string name) =>
            form.Field<EditableListView>("lvDocProperties").Items.Cast<ListViewItem>()
                .First(i => (i.Tag as TemplateProperty)?.name == name);

        static bool SaveEnabled(frmMain form) => form.Field<ToolStripButton>("toolstrip_Save").Enabled;

        [Fact]
        public void StartWithoutFileShowsEmptyDefaultDocument()
        {
            // a saved size larger than the screen falls back to the default size
            Settings.Default.MainWindowSize = new Size(5000, 5000);
            Ui.Run(() =>
            {
                frmMain form = Ui.Start("");
                // MainWindowSize is not restored afterwards, so later tests in the same run still
                // see the 5000 by 5000 value.
                Assert.Equal(new Size(800, 625), form.Size);
                // An empty path must give a document on EDocument.DefaultTemplate with no files,
                // whose first status item reads Strings.DocumentNotSaved.
                Assert.Equal(EDocument.DefaultTemplate.id, Globals.EDocument.CustomTemplate.id);
                Assert.Empty(Globals.EDocument.Files);
                Assert.Equal(Strings.DocumentNotSaved, form.Field<StatusStrip>("statusStrip").Items[0].Text);
            });
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void ClickOnTheSplashEndsItsWaitThread()
        {
            Thread wait = null;
            Ui.Run(() =>
            {
                Splash.Start();
                // The 300 ms pump lets Splash.Start show its form and set m_Thread before the
                // field is read.
                Ui.Pump(300);
                // m_Thread is private and static, so it is read by reflection; the test needs the
                // Thread object itself to check IsAlive after the click.
                wait = (Thread)typeof(Splash).GetField("m_Thread", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Splash splash = Application.OpenForms.OfType<Splash>().Single();
                splash.Call("Splash_Click", splash, EventArgs.Empty);
                // At most 20 rounds of 100 ms, so the thread has about two seconds to end before
                // the loop gives up.
                for (int i = 0; i < 20 && wait.IsAlive; i++)
                    Ui.Pump(100);
            });
            // IsAlive is read before m_MustHide is set, so a thread that only ends because of that
            // flag still counts as a failure.
            bool alive = wait.IsAlive;
            // a thread left waiting would keep the test run from ending
            typeof(Splash).GetField("m_MustHide", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            Assert.False(alive);
        }

        [Fact]
        public void NewDocumentFromTemplateFileOrDropDown()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.Start(SamplePath);
                // Opening the .edot path starts a new document on that template, so its id matches
                // the parsed sample.
                Assert.Equal(Sample().id, Globals.EDocument.CustomTemplate.id);
                // the sample's required contract number is empty: Save is off, the tab is marked
                Assert.False(SaveEnabled(form));
                Assert.EndsWith("*", form.Field<TabPage>("tabPage2").Text);

                ToolStripSplitButton button = form.Field<ToolStripSplitButton>("toolstrip_NewEDoc");
                // A click on the split button's main part goes back to the default template.
                form.Call("toolstrip_NewEDoc_Click", button, EventArgs.Empty);
                Assert.Equal(EDocument.DefaultTemplate.id, Globals.EDocument.CustomTemplate.id);
                // The drop-down names templates by description; Single fails unless exactly one
                // item has the sample's description.
                ToolStripItem sample = button.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == Sample().info.description);
                form.Call("toolstrip_NewEDoc_DropDownItemClicked", button, new ToolStripItemClickedEventArgs(sample));
                Assert.Equal(Sample().id, Globals.EDocument.CustomTemplate.id);
            });
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void OpenResolvesTemplateFromCacheFolder()
        {
            // The copy gets an id that no file in TemplateFolder has, so on opening, its template
            // can only come from the cache folder.
            EdocTemplate cached = Sample();
            cached.id = "urn:test:cached/1";
            EDocument doc = new EDocument(new OpenXMLStorageProvider(), cached);
            doc.SetMetadataValue("Contract number", "7");
            doc.AddFile(Path.Combine(m_Dir, "a.txt"));
            string path = Path.Combine(m_Dir, "cached.edoc");
            doc.Save(path);
            string cache = Path.Combine(m_Dir, "cache");
            Directory.CreateDirectory(cache);
            // The cache file name is the id passed through Util.MakeValidFileName plus .edot. Its
            // text is the sample with the id and description replaced, so a description of "From
            // cache" proves which copy was loaded.
            File.WriteAllText(Path.Combine(cache, Util.MakeValidFileName(cached.id) + ".edot"),
                File.ReadAllText(SamplePath).Replace(Sample().id, cached.id).Replace(Sample().info.description, "From cache"));
            // The setting is set through the indexer and not restored, so TemplateCacheFolder
            // keeps this test's folder for later tests.
            Settings.Default["TemplateCacheFolder"] = cache;

            Ui.Run(() =>
            {
                frmMain form = Ui.Start(path);
                Assert.Equal("From cache", Globals.EDocument.CustomTemplate.info.description);
                // SubItems[1] is the value column of the property row.
                Assert.Equal("7", Property(form, "Contract number").SubItems[1].Text);
                Assert.Equal("a.txt", form.Field<ListView>("lvwFiles").Items[0].Text);
            });
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void DroppedFilesAreAddedAndDeleteAsksFirst()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.Start("");
                ListView files = form.Field<ListView>("lvwFiles");
                DataObject data = new DataObject(DataFormats.FileDrop,
                    new[] { Path.Combine(m_Dir, "a.txt"), Path.Combine(m_Dir, "b.txt") });
                // Both paths arrive in one FileDrop, and the list must show them in drop order.
                form.Call("lvwFiles_DragDrop", files, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal(new[] { "a.txt", "b.txt" }, files.Items.Cast<ListViewItem>().Select(i => i.Text));

                files.Items[0].Selected = true;
                // DeleteFile acts on the selected item. The test expects exactly one
                // Strings.DeleteFile_Title dialog before only b.txt is left.
                form.Call("DeleteFile");
                Assert.Equal(new[] { "b.txt" }, Globals.EDocument.Files.Select(f => f.Name));
                Assert.Single(files.Items);
            }, "Yes");
            Assert.Equal(new[] { Strings.DeleteFile_Title }, Ui.Dialogs);
        }

        [Fact]
        public void DroppedEdocAsksToSaveTheChangedDocumentFirst()
        {
            // The other document holds only b.txt, so if it were opened, a.txt would be replaced.
            string path = Path.Combine(m_Dir, "other.edoc");
            EDocument other = new EDocument(new OpenXMLStorageProvider());
            other.AddFile(Path.Combine(m_Dir, "b.txt"));
            other.Save(path);
            Ui.Run(() =>
            {
                frmMain form = Ui.Start("");
                // Adding a.txt makes the current document changed, which is why the drop must ask
                // before it opens anything.
                form.Call("AddFileToEDOC", Path.Combine(m_Dir, "a.txt"));
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { path });
                // The test expects Strings.Drag_Edoc_Title and then Strings.OpenFile_Title;
                // afterwards the document must still hold a.txt alone, so other.edoc was not
                // opened.
                form.Call("lvwFiles_DragDrop", null, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                Assert.Equal("a.txt", Globals.EDocument.Files.Single().Name);
            }, "Yes", "Cancel");
            Assert.Equal(new[] { Strings.Drag_Edoc_Title, Strings.OpenFile_Title }, Ui.Dialogs);
        }

        [Fact]
        public void SavedDocumentReopensWithItsFilesAndProperties()
        {
            string path = Path.Combine(m_Dir, "saved.edoc");
            Ui.Run(() =>
            {
                frmMain form = Ui.Start(SamplePath);
                form.Call("AddFileToEDOC", Path.Combine(m_Dir, "a.txt"));
                Globals.EDocument.SetMetadataValue("Contract number", "C-1");
                // With m_DocumentFilename preset, SaveEDOC has a target, and the empty Ui.Dialogs
                // confirms that no file dialog was shown.
                form.SetField("m_DocumentFilename", path);
                // Once SaveEDOC returns true, Dirty must be false.
                Assert.True((bool)form.Call("SaveEDOC", 0, true));
                Assert.False(Globals.EDocument.Dirty);

                // Reading the document back from disk proves that the file and the Contract number
                // value survive a round trip; the status strip then shows the bare file name.
                form.Call("OpenEDocFile", path);
                Assert.Equal("saved.edoc", form.Field<StatusStrip>("statusStrip").Items[0].Text);
                Assert.Equal("a.txt", Globals.EDocument.Files.Single().Name);
                Assert.Equal("C-1", Property(form, "Contract number").SubItems[1].Text);
            });
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void ExtractWritesSelectedFilesAndDoubleClickOpensOne()
        {
            string target = Path.Combine(m_Dir, "out");
            Directory.CreateDirectory(target);
            // a system file handler that records what it was asked to open
            string bin = Path.Combine(m_Dir, "bin");
            Directory.CreateDirectory(bin);
            string opener = Path.Combine(bin, "xdg-open");
            // The script copies its first argument to opened.txt, so the test can read back which
            // file the double-click handed to the system opener.
            File.WriteAllText(opener, "#!/bin/sh\ncp \"$1\" \"" + Path.Combine(m_Dir, "opened.txt") + "\"\n");
            // Without the execute bit the shell script would not be run from PATH.
            System.Diagnostics.Process.Start("chmod", "+x " + opener).WaitForExit();
            string oldPath = Environment.GetEnvironmentVariable("PATH");
            // bin goes first, with a colon separator, so it shadows any installed xdg-open; the
            // colon and chmod tie this test to a Unix-like system.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + oldPath);
            try
            {
                Ui.Run(() =>
                {
                    frmMain form = Ui.Start("");
                    form.Call("AddFileToEDOC", Path.Combine(m_Dir, "a.txt"));
                    form.Call("LoadEdocFiles");
                    ListView files = form.Field<ListView>("lvwFiles");
                    files.Items[0].Selected = true;
                    // Presetting the extract location decides where the files go; "OK" is given
                    // for the one dialog this test expects.
                    form.SetField("m_DocumentsExtractLocation", target);
                    form.Call("extractFiles_Click", null, EventArgs.Empty);
                    Assert.Equal("first file", File.ReadAllText(Path.Combine(target, "a.txt")));

                    form.Call("lvwFiles_DoubleClick", files, EventArgs.Empty);
                    // The opener runs in another process, so the test pumps up to 50 times 100 ms,
                    // about five seconds, until opened.txt appears.
                    for (int i = 0; i < 50 && !File.Exists(Path.Combine(m_Dir, "opened.txt")); i++)
                        Ui.Pump(100);
                }, "OK");
            }
            finally
            {
                // PATH belongs to the whole process, so it is restored in finally even when Ui.Run
                // throws; otherwise every later test would see the fake opener.
                Environment.SetEnvironmentVariable("PATH", oldPath);
            }
            Assert.Equal("first file", File.ReadAllText(Path.Combine(m_Dir, "opened.txt")));
            Assert.Single(Ui.Dialogs);   // the folder browser
        }

        [Fact]
        public void InvalidPropertyTurnsRedAndBlocksSaveUntilFixed()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.Start(SamplePath);
                form.Call("AddFileToEDOC", Path.Combine(m_Dir, "a.txt"));
                EditableListView list = form.Field<EditableListView>("lvDocProperties");
                ListViewItem item = Property(form, "Contract number");
                // The sample's Contract number is required and starts empty, so its row is red
                // before any edit.
                Assert.Equal(Color.Red, item.ForeColor);

                Edit(list, item, "C-2");
                Assert.Equal("C-2", Globals.EDocument.GetMetadataValue("Contract number"));
                Assert.NotEqual(Color.Red, item.ForeColor);
                Assert.True(SaveEnabled(form));
                Assert.True(form.Field<ToolStripButton>("toolstrip_Sign").Enabled);

                // Clearing the value again must turn the row red and disable both Save and Sign,
                // so validation runs on every commit, not only the first.
                Edit(list, item, "");
                Assert.Equal(Color.Red, item.ForeColor);
                Assert.False(SaveEnabled(form));
                Assert.False(form.Field<ToolStripButton>("toolstrip_Sign").Enabled);
            });
            Assert.Empty(Ui.Dialogs);
        }

        [Fact]
        public void ReturnInTheEditorCommitsOnce()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.Start(SamplePath);
                // A control must be visible to take focus, so the properties tab is selected
                // before the editor's focus is checked.
                form.Field<TabControl>("tabMain").SelectedTab = form.Field<TabPage>("tabPage2");
                EditableListView list = form.Field<EditableListView>("lvDocProperties");
                int ends = 0;
                // ends counts EndEdit events, which proves that one Return commits once and the
                // later focus change adds no second commit.
                list.EndEdit += (s, e) => ends++;
                list.Call("RaiseBeginEdit", Property(form, "Contract number"));
                Control editor = list.ActiveControl;
                Assert.True(editor.Focused);
                // on Windows the focus leaves an editor that hides; Mono keeps it there, so it is moved here
                editor.VisibleChanged += (s, e) => { if (!editor.Visible) list.Focus(); };
                editor.Text = "C-3";
                // The KeyUp handler is called directly with Return rather than by sending a key.
                list.Call("Control_KeyUp", editor, new KeyEventArgs(Keys.Return));
                Assert.Equal(1, ends);
                Assert.Equal("C-3", Globals.EDocument.GetMetadataValue("Contract number"));
            });
            Assert.Empty(Ui.Dialogs);
        }

        /// <summary>
        /// Opens the row's editor through the private RaiseBeginEdit, types into the ActiveControl
        /// it shows and commits with the public AcceptEdit. The value reaches Globals.EDocument
        /// only on that commit.
        /// </summary>
        static void Edit(EditableListView list, ListViewItem item, string value)
        {
            list.Call("RaiseBeginEdit", item);
            list.ActiveControl.Text = value;
            list.AcceptEdit();
        }

        [Fact]
        public void ExitWithUnsavedChangesAsksAndKeepsFoldersInSettings()
        {
            Ui.Run(() =>
            {
                frmMain form = Ui.Start("");
                form.Call("AddFileToEDOC", Path.Combine(m_Dir, "a.txt"));
                // Presetting m_AddFilesFolder gives closing a folder to write into Settings.
                form.SetField("m_AddFilesFolder", m_Dir);
                // After "No" to the exit question the form must close without saving and end
                // disposed.
                form.Close();
                Assert.True(form.IsDisposed);
            }, "No");
            Assert.Equal(new[] { Strings.Exit_Title }, Ui.Dialogs);
            // Reload rereads the stored settings, so the check proves the folder was saved and not
            // just kept in memory.
            Settings.Default.Reload();
            Assert.Equal(m_Dir, Settings.Default.AddFilesFolder);
        }
    }
}
