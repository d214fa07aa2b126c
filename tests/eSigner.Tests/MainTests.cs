/*
 * Drives the main form's handlers directly through Ui's reflection helpers, so opening, dropping,
 * deleting, saving and exporting run without user input. Each test gets a work folder from Ui.Run
 * and builds its files there. Names, Select and Drop wrap the three steps the tests repeat:
 * reading the listed file names, selecting one grid row and handing files to the drop handler.
 * Where a test passes a path to Answers, that is the path the save or export then uses, as the
 * following reopen or directory listing shows.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace eSigner.Tests
{
    public class MainTests
    {
        /// <summary>
        /// Sorts the listed file names taken from f[1], so assertions do not depend on the row
        /// order of the grid.
        /// </summary>
        static string[] Names(Main main) => Ui.Files(main).Select(f => Path.GetFileName(f[1])).OrderBy(n => n).ToArray();

        static void Select(Main main, int row)
        {
            DataGridView grid = Ui.Get<DataGridView>(main, "gDocument");
            // Clears the selection first so that only the requested row is selected when the
            // handler reads it.
            grid.ClearSelection();
            grid.Rows[row].Selected = true;
        }

        /// <summary>
        /// Builds a FileDrop data object holding the given paths, which is the form the drag-drop
        /// handler receives from a real drop; the sender is null.
        /// </summary>
        static void Drop(Main main, params string[] files) =>
            Ui.Call(main, "gDocument_DragDrop", null, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));

        [Fact]
        public void StartedWithAnEimza_ListsItsFilesUnzipped() => Ui.Run(work =>
        {
            using (Main main = Ui.Show(Ui.Eimza(work, "a.txt", "my notes.txt", "Ərizə.txt")))
            {
                // Ordinal ordering puts the name starting with "Ə" after the ASCII names; the
                // first column lists each file under the archive name.
                Assert.Equal(new[] { "doc.eimza\\a.txt", "doc.eimza\\my notes.txt", "doc.eimza\\Ərizə.txt" }, Ui.Files(main).Select(f => f[0]).OrderBy(n => n, StringComparer.Ordinal));
                // Each unpacked file holds "content of " plus its name, so the extraction kept
                // every file's bytes.
                Assert.All(Ui.Files(main), f => Assert.Equal("content of " + Path.GetFileName(f[1]), File.ReadAllText(f[1])));
            }
        });

        [Fact]
        public void DroppedFilesAreListed_AndADeletedOneLeaves() => Ui.Run(work =>
        {
            string a = Path.Combine(work, "a.txt"), b = Path.Combine(work, "b.txt");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            using (Main main = Ui.Show())
            using (Answers answers = new Answers(null))
            {
                Drop(main, a, b);
                // Row 0 holds a.txt because the files are listed in drop order, so deleting it
                // leaves only b.
                Select(main, 0);
                Ui.Call(main, "DeleteFile");
                Assert.Equal(new[] { b }, Ui.Files(main).Select(f => f[1]));
            }
        });

        [Fact]
        public void MenuSave_WritesAnEimzaThatReopens() => Ui.Run(work =>
        {
            string a = Path.Combine(work, "a.txt"), b = Path.Combine(work, "b.txt"), target = Path.Combine(work, "saved.eimza");
            File.WriteAllText(a, "a");
            File.WriteAllText(b, "b");
            using (Main main = Ui.Show())
            {
                Drop(main, a, b);
                using (Answers answers = new Answers(target))
                {
                    Ui.Call(main, "miSaveDocument_Click", null, EventArgs.Empty);
                    // Exactly one message is shown, reporting the save together with the fact that
                    // no signature was added.
                    Assert.Equal(new[] { "Sənəd müvəffəqiyyətlə yadda saxlanıldı.\r\nSənədə heç bir imza əlavə olunmayıb" }, answers.Messages);
                }
                // After a save the list is empty, so the reopen below is the only source of the
                // names.
                Assert.Empty(Ui.Files(main));
                Ui.Call(main, "OpenDocument", target);
                // The list is read only after Ui.Idle, as after every OpenDocument call in these
                // tests.
                Ui.Idle(main);
                Assert.Equal(new[] { "a.txt", "b.txt" }, Names(main));
            }
        });

        [Fact]
        public void AnOpenedEimzaEdited_SavesTheListAsItNowStands() => Ui.Run(work =>
        {
            string gamma = Path.Combine(work, "gamma.csv"), target = Path.Combine(work, "unsigned2.eimza");
            File.WriteAllText(gamma, "content of gamma.csv");
            using (Main main = Ui.Show(Ui.Eimza(work, "alpha.txt", "beta.bin")))
            {
                using (Answers answers = new Answers(target))
                {
                    // The row is located by name because the row order of an opened eimza is not
                    // fixed here.
                    Select(main, Ui.Files(main).FindIndex(f => f[1].EndsWith("beta.bin")));
                    Ui.Call(main, "DeleteFile");
                    Drop(main, gamma);
                    Ui.Call(main, "miSaveDocument_Click", null, EventArgs.Empty);
                }
                Ui.Call(main, "OpenDocument", target);
                Ui.Idle(main);
                // beta.bin is gone and gamma.csv is present, so the save wrote the list as edited
                // rather than the package as opened.
                Assert.Equal(new[] { "alpha.txt", "gamma.csv" }, Names(main));
                Assert.All(Ui.Files(main), f => Assert.Equal("content of " + Path.GetFileName(f[1]), File.ReadAllText(f[1])));
            }
        });

        [Fact]
        public void Export_CopiesTheSelectedFileOnly() => Ui.Run(work =>
        {
            // The export folder is created empty, so any file found in it afterwards came from
            // CopyEdoc.
            string target = Directory.CreateDirectory(Path.Combine(work, "export")).FullName;
            using (Main main = Ui.Show(Ui.Eimza(work, "a.txt", "b.txt")))
            using (Answers answers = new Answers(target))
            {
                Select(main, 1);
                // The file name is captured before the export so it can be compared with what
                // lands in the folder.
                string chosen = Path.GetFileName(Ui.Files(main)[1][1]);
                Ui.Call(main, "CopyEdoc");
                Assert.Equal(new[] { "Seçilmiş fayllar müvəffəqiyyətlə ixrac edildi" }, answers.Messages);
                // Only the selected file appears, and the next line checks that its content is
                // unchanged.
                Assert.Equal(new[] { chosen }, Directory.GetFiles(target).Select(Path.GetFileName));
                Assert.Equal("content of " + chosen, File.ReadAllText(Path.Combine(target, chosen)));
            }
        });

        [Theory]
        [InlineData("eimza", "edtEImza")]
        [InlineData("package", "edtOldEImza")]
        [InlineData("garbage", "edtOldEImza")]
        public void GetDocumentType_TellsAnEimzaFromAnOldPackageAndFromGarbage(string kind, string expected) => Ui.Run(work =>
        {
            // Three inputs: a real eimza, an OPC package holding only /Content/Document.xml, and
            // plain text under an .eimza name.
            string path = kind == "eimza" ? Ui.Eimza(work, "a.txt") : Path.Combine(work, "x.eimza");
            if (kind == "package")
                using (Package p = Package.Open(path, FileMode.Create))
                    p.CreatePart(new Uri("/Content/Document.xml", UriKind.Relative), "text/xml");
            if (kind == "garbage")
                File.WriteAllText(path, "not a package");
            using (Main main = Ui.Show())
                Assert.Equal(expected, Ui.Call(main, "GetDocumentType", path).ToString());
        });
    }
}
