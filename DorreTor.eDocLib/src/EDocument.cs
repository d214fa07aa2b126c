/*
 * Keeps an eDoc container in memory (its files, one dictionary of metadata values and its
 * signatures) and hands it to the storage provider as named package parts. New and Open fill the
 * state, and Close empties it; both New and Open call Close first. Add, delete and set calls throw
 * once any signature is loaded, so the content never changes under a signature. GetEdocBytes
 * assembles file parts, metadata section parts and signature parts for the provider's Write, while
 * Open reverses that from the provider's Read. MetadataParts with withCore also gives the Core
 * section as a part, next to the package parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// An eDoc container: files, metadata sections described by templates, and signatures, kept in
    /// memory and read from and written to an OPC package by the storage provider.
    /// </summary>
    public partial class EDocument : IDisposable
    {
        /// <summary>
        /// Written as the Base format value of every new document and shown as the default
        /// template's version.
        /// </summary>
        internal const string FormatVersion = "1.01";

        /// <summary>
        /// Package part paths: a file added as "a.pdf" is stored at /EDoc/Documents/a.pdf, and Open
        /// strips the prefix back off.
        /// </summary>
        internal const string DocumentsFolder = "/EDoc/Documents/";
        internal const string SignaturesFolder = "/EDoc/Signatures/";
        internal const string BasePart = "/EDoc/Metadata/Base.xml";
        internal const string CustomPart = "/EDoc/Metadata/Custom.xml";
        internal const string TemplatePart = "/EDoc/Metadata/Template.xml";
        /// <summary>
        /// Not a package path; it only keys the Core section in MetadataParts(true), since
        /// GetEdocBytes passes Core values to the provider separately.
        /// </summary>
        internal const string CorePart = "#Core";

        internal const string CoreTitle = "Title";
        internal const string CoreCreator = "Creator";
        internal const string CoreLanguage = "Language";
        internal const string CoreVersion = "Version";
        internal const string CoreRevision = "Revision";
        internal const string CoreCreated = "Created";
        internal const string CoreModified = "Modified";
        internal const string CoreLastModifiedBy = "Last Modified By";
        internal const string BaseFormat = "eDoc Format";

        /// <summary>
        /// The literal T is escaped; hyphens separate the time fields and zz appends the hour
        /// offset, e.g. 2020-01-02T12-00-00+02.
        /// </summary>
        private const string DisplayDateFormat = "yyyy-MM-dd\\THH-mm-sszz";

        /// <summary>
        /// Decides which m_Metadata keys go to the provider as core properties and which are kept
        /// out of the Custom section.
        /// </summary>
        private static readonly string[] CoreNames =
            { CoreTitle, CoreCreator, CoreLanguage, CoreVersion, CoreRevision, CoreCreated, CoreModified, CoreLastModifiedBy };

        /// <summary>
        /// Core properties the program maintains are read-only here: Revision, Created, Modified
        /// and Last Modified By.
        /// </summary>
        private static readonly EdocTemplate CoreTemplate = new EdocTemplate
        {
            id = "Core",
            sectionName = "Core",
            properties = new[]
            {
                new TemplateProperty { name = CoreTitle, description = CoreTitle },
                new TemplateProperty { name = CoreCreator, description = CoreCreator },
                new TemplateProperty { name = CoreLanguage, description = CoreLanguage },
                new TemplateProperty { name = CoreVersion, description = CoreVersion },
                new TemplateProperty { name = CoreRevision, description = CoreRevision, @readonly = true },
                new TemplateProperty { name = CoreCreated, description = CoreCreated, @readonly = true },
                new TemplateProperty { name = CoreModified, description = CoreModified, @readonly = true },
                new TemplateProperty { name = CoreLastModifiedBy, description = CoreLastModifiedBy, @readonly = true }
            }
        };

        private static readonly EdocTemplate BaseTemplate = new EdocTemplate
        {
            id = "Base",
            sectionName = "Base",
            properties = new[] { new TemplateProperty { name = BaseFormat, description = BaseFormat, @readonly = true } }
        };

        /// <summary>
        /// The template of a document created without one: no properties of its own, every
        /// signature level allowed.
        /// </summary>
        public static EdocTemplate DefaultTemplate { get; } = new EdocTemplate
        {
            id = "DefaultTemplate",
            sectionName = "Default",
            info = new TemplateInfo { description = "Default template", organization = "", version = FormatVersion },
            signatures = new SignatureTypes { simpleSignatureAllowed = true }
        };

        /// <summary>
        /// Serializes parts to and from the package bytes; set once by the constructor.
        /// </summary>
        private readonly OpenXMLStorageProvider m_Provider;
        /// <summary>
        /// Kept across Close only as the empty list; AddFile refuses a name that differs from an
        /// existing one only by case.
        /// </summary>
        private readonly List<SignedFiles> m_Files = new List<SignedFiles>();
        private readonly List<SignatureSection> m_Signatures = new List<SignatureSection>();
        /// <summary>
        /// One flat store for Core, Base and the template's properties keyed by property name;
        /// MetadataParts splits it again by name.
        /// </summary>
        private readonly Dictionary<string, string> m_Metadata = new Dictionary<string, string>();
        /// <summary>
        /// Every folder created by GetSectionFile, deleted by Close.
        /// </summary>
        private readonly List<string> m_TempFolders = new List<string>();
        private EdocTemplate m_Template;
        /// <summary>
        /// Serialized template written as the Template part; null means the default template, and
        /// IsDefaultTemplate then drops both the Custom and Template parts.
        /// </summary>
        private byte[] m_TemplateXml;
        /// <summary>
        /// The name attribute of the Custom section; Open takes it from the stored part when
        /// present, else from the template.
        /// </summary>
        private string m_CustomSectionName;
        private bool m_Dirty;

        public EDocument(OpenXMLStorageProvider provider)
            : this(provider, null)
        {
        }

        public EDocument(OpenXMLStorageProvider provider, EdocTemplate template)
        {
            m_Provider = provider;
            // Starts as a new empty document, as if New had been called.
            New(template);
        }

        /// <summary>
        /// Raised during Open and Save.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        /// <summary>
        /// Raised during Open for a document made from a template other than the default one; a
        /// handler may supply the template, else the copy stored in the document is used.
        /// </summary>
        public event EventHandler<ResolveTemplateEventArgs> ResolveTemplate;

        /// <summary>
        /// True after a change that is not saved yet.
        /// </summary>
        public bool Dirty => m_Dirty;

        /// <summary>
        /// Any loaded signature locks the content: CheckNotSigned throws on every add, delete or
        /// metadata change.
        /// </summary>
        public bool Signed => m_Signatures.Count > 0;

        /// <summary>
        /// The container format version of the document.
        /// </summary>
        public string Version => GetMetadataValue(BaseFormat);

        public EdocTemplate CustomTemplate => m_Template;

        /// <summary>
        /// The metadata sections: Core, Base and the document template's own section.
        /// </summary>
        public IEnumerable<EdocTemplate> Templates => new[] { CoreTemplate, BaseTemplate, m_Template };

        /// <summary>
        /// A snapshot: files added later do not appear in a list already returned, unlike
        /// Signatures, which is a read-only view of the live list.
        /// </summary>
        public IList<FileSection> Files => new ReadOnlyCollection<FileSection>(m_Files.ToArray());

        public IList<SignatureSection> Signatures => m_Signatures.AsReadOnly();

        public List<SignedFiles> GetFiles()
        {
            return new List<SignedFiles>(m_Files);
        }

        public List<EdocSignatureSection> GetSignatures()
        {
            return m_Signatures.Cast<EdocSignatureSection>().ToList();
        }

        public EdocSignatureSection GetSignature(string sigId)
        {
            return GetSignatures().FirstOrDefault(s => s.Id == sigId);
        }

        public bool CanSign()
        {
            // Signing needs at least one file and no metadata property that fails its template
            // check.
            return m_Files.Count > 0 && VerifyMetadata().Status != ActionStatus.Fail;
        }

        #region Files

        /// <summary>
        /// Adds the file at path; false when a file of that name is already in.
        /// </summary>
        public bool AddFile(string path)
        {
            // The full path is kept as the file's reference; only the file name is used as the
            // part name.
            return AddFile(File.ReadAllBytes(path), Path.GetFileName(path), path);
        }

        public bool AddFile(byte[] file, string fileName)
        {
            return AddFile(file, fileName, null);
        }

        private bool AddFile(byte[] data, string name, string reference)
        {
            // Throws before the duplicate check, so a signed document throws even for a name
            // already present.
            CheckNotSigned();
            if (m_Files.Any(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
                return false;
            m_Files.Add(new SignedFiles(name, data, reference));
            m_Dirty = true;
            return true;
        }

        public void DeleteFile(FileSection section)
        {
            CheckNotSigned();
            // Names compared exactly here, case-sensitively, unlike the case-insensitive duplicate
            // check in AddFile.
            if (m_Files.RemoveAll(f => f.Name == section.Name) > 0)
                m_Dirty = true;
        }

        /// <summary>
        /// The file's content; the caller disposes the stream.
        /// </summary>
        public Stream GetSectionStream(FileSection section)
        {
            // Wraps the stored bytes read-only; writes to the stream throw rather than alter the
            // file.
            return new MemoryStream(FindFile(section).Data, false);
        }

        /// <summary>
        /// Copies the file to a temporary folder and returns its path; Close and Dispose remove it.
        /// </summary>
        public string GetSectionFile(FileSection section)
        {
            // A fresh folder per call, so two copies of the same file never overwrite each other.
            string folder = Path.Combine(Path.GetTempPath(), "eDoc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            m_TempFolders.Add(folder);
            // GetFileName drops any directory part of the section name, so the copy always lands
            // inside the new folder.
            string path = Path.Combine(folder, Path.GetFileName(section.Name));
            File.WriteAllBytes(path, FindFile(section).Data);
            return path;
        }

        private SignedFiles FindFile(FileSection section)
        {
            SignedFiles file = m_Files.FirstOrDefault(f => f.Name == section.Name);
            if (file == null)
                throw new EDocException(EDocMessages.FileNotFound, section.Name);
            return file;
        }

        private void CheckNotSigned()
        {
            if (Signed)
                throw new EDocException(EDocMessages.DocumentSigned);
        }

        #endregion

        #region Metadata

        /// <summary>
        /// The value of a metadata property, or null; dates come as yyyy-MM-ddTHH-mm-sszz in
        /// local time.
        /// </summary>
        public string GetMetadataValue(string name)
        {
            string value;
            if (!m_Metadata.TryGetValue(name, out value))
                return null;
            // Only the two date properties are reformatted; other values, including an unparsable
            // date, come back as stored.
            if (name == CoreCreated || name == CoreModified)
            {
                DateTime? date = OpenXMLStorageProvider.ParseDate(value);
                if (date != null)
                    return date.Value.ToLocalTime().ToString(DisplayDateFormat, CultureInfo.InvariantCulture);
            }
            return value;
        }

        public void SetMetadataValue(string name, string value)
        {
            CheckNotSigned();
            // Null is stored as an empty string, so a set property is always present and
            // GetMetadataValue never returns null for it.
            m_Metadata[name] = value ?? "";
            m_Dirty = true;
        }

        /// <summary>
        /// Fail when a property of the document's sections has a value that is not valid.
        /// </summary>
        public ActionResult VerifyMetadata()
        {
            ActionResult result = ActionResult.Ok();
            // Checks Core, then Base, then the template's own section, reading each value through
            // GetMetadataValue, so dates are checked in display form.
            foreach (EdocTemplate template in Templates)
            {
                foreach (TemplateProperty prop in template.properties)
                {
                    if (!prop.IsValid(GetMetadataValue(prop.name)))
                    {
                        ActionStep step = new ActionStep(EDocActions.MetadataChecking);
                        step.Result = ActionResult.Failed(EDocMessages.InvalidPropertyValue, prop.name);
                        result.Details.Add(step);
                        // Only the first failing property sets Status, Message and Args; later
                        // failures add detail steps only. With Title and Version both invalid,
                        // Args names Title and Details holds two steps.
                        if (result.Status != ActionStatus.Fail)
                        {
                            result.Status = ActionStatus.Fail;
                            result.Message = EDocMessages.InvalidPropertyValue;
                            result.Args = new object[] { prop.name };
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A section part: the property values sorted by name, written the same way each time so
        /// that its digest does not change.
        /// </summary>
        private static byte[] WriteSection(string sectionName, IEnumerable<KeyValuePair<string, string>> values)
        {
            // Without a byte order mark, so equal values always give equal bytes.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false) };
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter w = XmlWriter.Create(ms, settings))
                {
                    w.WriteStartElement("section");
                    w.WriteAttributeString("name", sectionName);
                    // Ordinal order does not depend on culture or on the dictionary's insertion
                    // order.
                    foreach (KeyValuePair<string, string> item in values.OrderBy(v => v.Key, StringComparer.Ordinal))
                    {
                        w.WriteStartElement("property");
                        w.WriteAttributeString("name", item.Key);
                        w.WriteString(item.Value ?? "");
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                return ms.ToArray();
            }
        }

        private string ReadSection(byte[] data)
        {
            XmlDocument doc = new XmlDocument();
            using (MemoryStream ms = new MemoryStream(data))
                doc.Load(ms);
            // Adds to or overwrites m_Metadata; properties already there that the section lacks
            // keep their values.
            foreach (XmlElement prop in doc.DocumentElement.SelectNodes("property"))
                m_Metadata[prop.GetAttribute("name")] = prop.InnerText;
            // The section's name attribute, used by Open as the custom section name.
            return doc.DocumentElement.GetAttribute("name");
        }

        private bool IsDefaultTemplate => m_TemplateXml == null;

        /// <summary>
        /// The metadata parts by name; with the Core section (CorePart) when digests are wanted.
        /// </summary>
        internal Dictionary<string, byte[]> MetadataParts(bool withCore)
        {
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            // Base carries only the format value.
            parts[BasePart] = WriteSection(BaseTemplate.sectionName, m_Metadata.Where(m => m.Key == BaseFormat));
            if (!IsDefaultTemplate)
            {
                parts[CustomPart] = WriteSection(m_CustomSectionName,
                    m_Metadata.Where(m => m.Key != BaseFormat && Array.IndexOf(CoreNames, m.Key) < 0));
                parts[TemplatePart] = m_TemplateXml;
            }
            if (withCore)
                parts[CorePart] = WriteSection(CoreTemplate.sectionName, m_Metadata.Where(m => Array.IndexOf(CoreNames, m.Key) >= 0));
            return parts;
        }

        #endregion

        #region Open, Save, Close

        private void New(EdocTemplate template)
        {
            // Clears files, signatures, metadata and temporary copies before the new state is
            // built.
            Close();
            m_Template = template ?? DefaultTemplate;
            // A document made without a template keeps m_TemplateXml null, so it is saved without
            // Custom and Template parts.
            m_TemplateXml = template == null ? null : eDocUtil.SaveTemplate(template);
            m_CustomSectionName = m_Template.sectionName;
            string now = OpenXMLStorageProvider.FormatDate(DateTime.UtcNow);
            // Every core name gets a value, so GetEdocBytes finds each one when it builds the core
            // dictionary.
            foreach (string name in CoreNames)
                m_Metadata[name] = "";
            m_Metadata[CoreCreator] = m_Metadata[CoreLastModifiedBy] = Environment.UserName;
            m_Metadata[CoreCreated] = m_Metadata[CoreModified] = now;
            m_Metadata[CoreRevision] = "1";
            m_Metadata[BaseFormat] = FormatVersion;
            foreach (TemplateProperty prop in m_Template.properties)
                m_Metadata[prop.name] = prop.defaultValue ?? "";
            // A new document counts as unchanged until the first edit.
            m_Dirty = false;
        }

        /// <summary>
        /// Opens the container file; throws an EDocException when it is not an eDoc.
        /// </summary>
        public void Open(string path)
        {
            Open(File.ReadAllBytes(path));
        }

        public void Open(byte[] edocFile)
        {
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            Dictionary<string, string> core = new Dictionary<string, string>();
            try
            {
                // Fills parts with every package part by path and core with the package's core
                // properties.
                m_Provider.Read(new MemoryStream(edocFile, false), parts, core, OnProgressMax, OnProgressStep);
            }
            catch (Exception ex)
            {
                // Any read failure becomes a NotEDoc error carrying the original message.
                throw new EDocException(EDocMessages.NotEDoc, ex.Message);
            }
            if (!parts.ContainsKey(BasePart))
                throw new EDocException(EDocMessages.NotEDoc, BasePart);

            // Cleared only after the package is read and has a Base part, so a file that fails
            // these checks leaves the current document as it was.
            Close();
            foreach (KeyValuePair<string, string> item in core)
                m_Metadata[item.Key] = item.Value ?? "";
            ReadSection(parts[BasePart]);
            m_Template = DefaultTemplate;
            m_TemplateXml = null;
            if (parts.ContainsKey(TemplatePart))
            {
                m_TemplateXml = parts[TemplatePart];
                EdocTemplate stored = eDocUtil.LoadTemplate(new MemoryStream(m_TemplateXml));
                ResolveTemplateEventArgs e = new ResolveTemplateEventArgs(stored.id, stored.url);
                ResolveTemplate?.Invoke(this, e);
                // A handler that leaves template null falls back to the copy stored in the
                // document.
                m_Template = e.template ?? stored;
            }
            m_CustomSectionName = m_Template.sectionName;
            if (parts.ContainsKey(CustomPart))
                m_CustomSectionName = ReadSection(parts[CustomPart]);

            foreach (KeyValuePair<string, byte[]> part in parts)
            {
                // Any part under the documents folder is a file; its name is the rest of the path.
                if (part.Key.StartsWith(DocumentsFolder, StringComparison.Ordinal))
                    m_Files.Add(new SignedFiles(part.Key.Substring(DocumentsFolder.Length), part.Value, null));
            }
            // Sorted by part path so the signature order does not depend on the order of the
            // dictionary.
            foreach (KeyValuePair<string, byte[]> part in parts.Where(p => p.Key.StartsWith(SignaturesFolder, StringComparison.Ordinal)).OrderBy(p => p.Key, StringComparer.Ordinal))
                m_Signatures.Add(LoadSignature(part.Value));
            m_Dirty = false;
        }

        /// <summary>
        /// Writes the container to path.
        /// </summary>
        public void Save(string path)
        {
            byte[] bytes = GetEdocBytes();
            // Dirty is cleared only once the write has succeeded; GetEdocBytes alone leaves it as
            // it was.
            File.WriteAllBytes(path, bytes);
            m_Dirty = false;
        }

        /// <summary>
        /// The container as package bytes. An unsigned document that changed gets its
        /// modification time, author and revision updated first.
        /// </summary>
        public byte[] GetEdocBytes()
        {
            // A signed document is written exactly as loaded, since any core change would alter
            // data under the signatures.
            if (m_Dirty && !Signed)
            {
                m_Metadata[CoreModified] = OpenXMLStorageProvider.FormatDate(DateTime.UtcNow);
                m_Metadata[CoreLastModifiedBy] = Environment.UserName;
                int revision;
                // An unparsable or missing revision counts as 0 and becomes "1"; "1" becomes "2".
                int.TryParse(GetMetadataValue(CoreRevision), out revision);
                m_Metadata[CoreRevision] = (revision + 1).ToString(CultureInfo.InvariantCulture);
            }
            Dictionary<string, byte[]> parts = new Dictionary<string, byte[]>();
            foreach (SignedFiles file in m_Files)
                parts[DocumentsFolder + file.Name] = file.Data;
            // Core is not a part here; the provider stores it from the core dictionary.
            foreach (KeyValuePair<string, byte[]> part in MetadataParts(false))
                parts[part.Key] = part.Value;
            foreach (SignatureSection sig in m_Signatures)
                parts[SignaturesFolder + sig.Id + ".xml"] = sig.Xml;
            Dictionary<string, string> core = CoreNames.ToDictionary(n => n, n => m_Metadata[n]);
            using (MemoryStream ms = new MemoryStream())
            {
                m_Provider.Write(ms, parts, core, OnProgressMax, OnProgressStep);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Empties the document and removes the temporary copies of its files; the object can be
        /// opened again.
        /// </summary>
        public void Close()
        {
            // A folder that cannot be deleted, for instance because a copy is still open
            // elsewhere, is left on disk and forgotten.
            foreach (string folder in m_TempFolders)
            {
                try
                {
                    Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            m_TempFolders.Clear();
            m_Files.Clear();
            m_Signatures.Clear();
            m_Metadata.Clear();
            // The verification report of the previous content is dropped with it.
            VerificationReport = null;
            m_Dirty = false;
        }

        public void Dispose()
        {
            Close();
        }

        private void OnProgressMax(int max)
        {
            ProgressChanged?.Invoke(this, new ProgressMaxChangedEventArgs(max));
        }

        private void OnProgressStep()
        {
            ProgressChanged?.Invoke(this, new ProgressValueChangedEventArgs());
        }

        #endregion
    }

    /// <summary>
    /// The document under the name the signing service uses.
    /// </summary>
    public class EDoc : EDocument
    {
        /// <summary>
        /// Passes the file provider on as the storage provider the base class uses.
        /// </summary>
        public EDoc(OpenXMLFileProvider provider)
            : base(provider)
        {
        }
    }
}
