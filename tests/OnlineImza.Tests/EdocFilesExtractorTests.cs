/*
 * Tests EdocFilesExtractor on zips built with Ionic.Zip. Only entries under EDoc/Documents are
 * returned, with their percent-encoded names decoded, and no new folder is left in the temp
 * directory. An entry whose path leaves the extraction folder makes Extract throw IOException.
 */
using System.IO;
using System.Linq;
using System.Text;
using EdocVerificationService.Utils;
using Ionic.Zip;
using Xunit;

namespace OnlineImza.Tests
{
    public class EdocFilesExtractorTests
    {
        [Fact]
        public void Extract_ReturnsNamesAndContentsOfTheDocumentsAndLeavesNoFolder()
        {
            var edoc = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.AddEntry("EDoc/Documents/a.txt", Encoding.UTF8.GetBytes("first"));
                zip.AddEntry("EDoc/Documents/b.txt", Encoding.UTF8.GetBytes("second"));
                zip.AddEntry("EDoc/Documents/my%20notes.txt", Encoding.UTF8.GetBytes("third"));
                zip.AddEntry("EDoc/Documents/%C6%8Friz%C9%99%20s%C9%99n%C9%99d.txt", Encoding.UTF8.GetBytes("fourth"));
                zip.AddEntry("EDoc/Signatures/s1.xml", Encoding.UTF8.GetBytes("<s/>"));
                zip.Save(edoc);
            }

            // Temp folders are listed before extracting, so any folder present afterwards but not
            // before was left by the extractor.
            var folders = Directory.GetDirectories(Path.GetTempPath());
            // Ordinal ordering puts the non-ASCII name last, matching the expected array.
            var files = new EdocFilesExtractor().Extract(edoc.ToArray()).OrderBy(f => f.FileName, System.StringComparer.Ordinal).ToList();

            Assert.Equal(new[] { "a.txt:first", "b.txt:second", "my notes.txt:third", "Ərizə sənəd.txt:fourth" }, files.Select(f => f.FileName + ":" + Encoding.UTF8.GetString(f.RawData)));
            // The signature entry is absent from the result, so only document entries are
            // returned.
            Assert.Empty(Directory.GetDirectories(Path.GetTempPath()).Except(folders));
        }

        [Fact]
        public void Extract_RejectsAnEntryOutsideTheTemporaryFolder()
        {
            var edoc = new MemoryStream();
            using (var zip = new ZipFile())
            {
                zip.AddEntry("EDoc/Documents/a.txt", new byte[] { 1 });
                // The entry's stored name is ../evil.txt, a path above the extraction folder.
                zip.AddEntry("../evil.txt", new byte[] { 1 }).FileName = "../evil.txt";
                zip.Save(edoc);
            }

            Assert.Contains("outside the target directory", Assert.Throws<IOException>(() => new EdocFilesExtractor().Extract(edoc.ToArray())).Message);
        }
    }
}
