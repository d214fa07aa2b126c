/*
 * Tests the eDoc container library. Files added as bytes are read back identically by EdocManager
 * and EdocFilesExtractor. A templated document keeps its files, template reference and metadata
 * through Save and Open by path. Other cases cover the rules for adding and deleting files and how
 * template properties check required and choice values. Sample loads Sample.edot from the working
 * directory and is reused by SigningTests.
 */
using System.IO;
using System.Linq;
using System.Text;
using EdocVerificationService.Utils;
using OnlineSignerLocal.Core.Logics;
using Xunit;

namespace DorreTor.eDocLib.Tests
{
    public class ContainerTests
    {
        /// <summary>
        /// Opens a fresh stream on each call, so each caller gets its own template object.
        /// </summary>
        internal static EdocTemplate Sample()
        {
            using (Stream s = File.OpenRead("Sample.edot"))
                return eDocUtil.LoadTemplate(s);
        }

        [Fact]
        public void EdocManagerAndExtractor_ListTheFilesAddedAsBytes()
        {
            EDoc doc = new EDoc(new OpenXMLFileProvider());
            Assert.True(doc.AddFile(Encoding.UTF8.GetBytes("first"), "a.txt"));
            Assert.True(doc.AddFile(Encoding.UTF8.GetBytes("second"), "b.pdf"));
            byte[] bytes = doc.GetEdocBytes();

            // Names are paired with their content, so a payload attached to the wrong name would
            // fail the comparison.
            var listed = new EdocManager().GetFiles(bytes).Select(f => f.Name + ":" + Encoding.UTF8.GetString(f.RawData));
            var extracted = new EdocFilesExtractor().Extract(bytes).Select(f => f.FileName + ":" + Encoding.UTF8.GetString(f.RawData));

            // Both lists are ordered before comparing, since neither reader is asserted to keep
            // insertion order.
            Assert.Equal(new[] { "a.txt:first", "b.pdf:second" }, listed.OrderBy(n => n));
            Assert.Equal(listed.OrderBy(n => n), extracted.OrderBy(n => n));
        }

        [Fact]
        public void TemplatedDocument_SavedAndOpenedByPath_KeepsFilesTemplateAndMetadata()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "contract.txt"), path = Path.Combine(dir, "doc.edoc");
            File.WriteAllText(source, "text");
            EDocument doc = new EDocument(new OpenXMLStorageProvider(), Sample());
            // Before any value is set, the template's metadata check fails.
            Assert.Equal(ActionStatus.Fail, doc.VerifyMetadata().Status);
            doc.AddFile(source);
            doc.SetMetadataValue("Contract number", "42");
            doc.SetMetadataValue("Title", "T");
            // Edits set Dirty and a successful Save clears it.
            Assert.True(doc.Dirty);
            doc.Save(path);
            Assert.False(doc.Dirty);

            EDocument opened = new EDocument(new OpenXMLStorageProvider());
            ResolveTemplateEventArgs asked = null;
            // The handler only records the event arguments, yet CustomTemplate is still set after
            // Open, so the template is resolved from the stored id and uri without the handler
            // supplying it.
            opened.ResolveTemplate += (s, e) => asked = e;
            opened.Open(path);

            Assert.Equal("urn:example:edot:sample-contract", asked.id);
            Assert.Equal("http://127.0.0.1/templates/Sample.edot", asked.uri);
            Assert.Equal(asked.id, opened.CustomTemplate.id);
            Assert.Equal(new[] { "contract.txt" }, opened.Files.Select(f => f.Name));
            Assert.Equal("text", new StreamReader(opened.GetSectionStream(opened.Files[0])).ReadToEnd());
            Assert.Equal("42", opened.GetMetadataValue("Contract number"));
            // Category was never set here but reads back Internal, and Version and the three
            // template sections also come from the container and template, not from the test.
            Assert.Equal("Internal", opened.GetMetadataValue("Category"));
            Assert.Equal("T", opened.GetMetadataValue("Title"));
            Assert.Equal("1.01", opened.Version);
            Assert.Equal(new[] { "Core", "Base", "Contract" }, opened.Templates.Select(t => t.sectionName));
            Assert.Equal(ActionStatus.Success, opened.VerifyMetadata().Status);

            opened.SetMetadataValue("Category", "Other");
            // Setting Category to Other makes the metadata check fail again.
            Assert.Equal(ActionStatus.Fail, opened.VerifyMetadata().Status);
        }

        [Fact]
        public void Open_AddFile_DeleteFile_Rules()
        {
            string text = Path.GetTempFileName();
            File.WriteAllText(text, "not a container");
            EDocument doc = new EDocument(new OpenXMLStorageProvider());
            // A plain text file is not a container, so Open throws EDocException; the same
            // document object is still usable afterwards and is saved over that path.
            Assert.Throws<EDocException>(() => doc.Open(text));

            Assert.True(doc.AddFile(new byte[] { 1 }, "a.txt"));
            // A second file with an existing name is refused with false rather than an exception.
            Assert.False(doc.AddFile(new byte[] { 2 }, "a.txt"));
            doc.AddFile(new byte[] { 3 }, "b.txt");
            doc.DeleteFile(doc.Files.First(f => f.Name == "a.txt"));
            doc.Save(text);

            EDocument opened = new EDocument(new OpenXMLStorageProvider());
            opened.Open(text);
            Assert.Equal(new[] { "b.txt" }, opened.Files.Select(f => f.Name));
            // A freshly opened document is not dirty.
            Assert.False(opened.Dirty);
        }

        /// <summary>
        /// Traced: required with an empty value is invalid, not required accepts an empty value,
        /// and with a choice list B passes and C fails even though the property is not required.
        /// </summary>
        [Theory]
        [InlineData(true, null, "", false)]
        [InlineData(true, null, "x", true)]
        [InlineData(false, null, "", true)]
        [InlineData(false, new[] { "A", "B" }, "B", true)]
        [InlineData(false, new[] { "A", "B" }, "C", false)]
        public void IsValid_RequiredAndChoice(bool required, string[] choice, string value, bool valid)
        {
            TemplateProperty prop = new TemplateProperty { name = "p", required = required, choice = choice == null ? null : new TemplatePropertyChoice { value = choice } };
            Assert.Equal(valid, prop.IsValid(value));
        }
    }
}
