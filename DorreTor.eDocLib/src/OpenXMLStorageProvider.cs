/*
 * Maps a document container to and from an OPC package. Read opens the stream, skips the
 * core-properties part and every .rels part, and copies each remaining part's bytes into parts,
 * keyed by its unescaped name. It then copies the package properties into core, with dates turned
 * into UTC text. Write does the reverse: it creates a new package, escapes each name segment,
 * picks a content type from the name's prefix, and fills the package properties from core. Both
 * methods call progressMax once with the part count, then progressStep once per part.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;

namespace DorreTor.eDocLib
{
    /// <summary>
    /// Reads and writes the container as an OPC package: every part by its (unescaped) name, and
    /// the Core section as the package core properties.
    /// </summary>
    public class OpenXMLStorageProvider
    {
        /// <summary>
        /// Dates in core use this text form: four-digit year, month, day, a literal T, 24-hour time
        /// and a literal Z; there are no fractional seconds, so sub-second precision is lost on a
        /// round trip.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd'T'HH:mm:ss'Z'";

        /// <summary>
        /// Fills parts and core from the package; throws when the stream is not a package.
        /// </summary>
        internal void Read(Stream stream, IDictionary<string, byte[]> parts, IDictionary<string, string> core, Action<int> progressMax, Action progressStep)
        {
            using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
            {
                List<PackagePart> list = new List<PackagePart>();
                foreach (PackagePart part in package.GetParts())
                {
                    // The core-properties part is read through PackageProperties below, and .rels
                    // parts are the package's relationships, so skipping both leaves only content
                    // parts in parts.
                    if (part.ContentType == CorePropertiesContentType || part.Uri.OriginalString.EndsWith(".rels", StringComparison.OrdinalIgnoreCase))
                        continue;
                    list.Add(part);
                }
                // The total is reported before any step, and it counts only the kept parts, so the
                // number of steps matches it.
                progressMax(list.Count);
                foreach (PackagePart part in list)
                {
                    using (Stream s = part.GetStream(FileMode.Open, FileAccess.Read))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        s.CopyTo(ms);
                        // The key is the unescaped name, so "/EDoc/Documents/My%20File.pdf" is
                        // stored as "/EDoc/Documents/My File.pdf"; Escape in Write turns it back.
                        parts[Uri.UnescapeDataString(part.Uri.OriginalString)] = ms.ToArray();
                    }
                    progressStep();
                }

                PackageProperties p = package.PackageProperties;
                core[EDocument.CoreTitle] = p.Title;
                core[EDocument.CoreCreator] = p.Creator;
                core[EDocument.CoreLanguage] = p.Language;
                core[EDocument.CoreVersion] = p.Version;
                core[EDocument.CoreRevision] = p.Revision;
                // Created and Modified may be absent; FormatDate turns null into a null entry.
                core[EDocument.CoreCreated] = FormatDate(p.Created);
                core[EDocument.CoreModified] = FormatDate(p.Modified);
                core[EDocument.CoreLastModifiedBy] = p.LastModifiedBy;
            }
        }

        internal void Write(Stream stream, IDictionary<string, byte[]> parts, IDictionary<string, string> core, Action<int> progressMax, Action progressStep)
        {
            // Every entry of parts becomes one part, so the total is known before the package is
            // opened.
            progressMax(parts.Count);
            using (Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite))
            {
                foreach (KeyValuePair<string, byte[]> item in parts)
                {
                    Uri uri = PackUriHelper.CreatePartUri(new Uri(Escape(item.Key), UriKind.Relative));
                    // Only keys that start with EDocument.DocumentsFolder are marked as binary;
                    // every other part is declared as XML.
                    string type = item.Key.StartsWith(EDocument.DocumentsFolder, StringComparison.Ordinal) ? "application/octet-stream" : "text/xml";
                    PackagePart part = package.CreatePart(uri, type, CompressionOption.Normal);
                    using (Stream s = part.GetStream(FileMode.Create, FileAccess.Write))
                        s.Write(item.Value, 0, item.Value.Length);
                    progressStep();
                }

                PackageProperties p = package.PackageProperties;
                p.Title = Value(core, EDocument.CoreTitle);
                p.Creator = Value(core, EDocument.CoreCreator);
                p.Language = Value(core, EDocument.CoreLanguage);
                p.Version = Value(core, EDocument.CoreVersion);
                p.Revision = Value(core, EDocument.CoreRevision);
                // A missing date, or text not in DateFormat, becomes null, so the property is left
                // unset.
                p.Created = ParseDate(Value(core, EDocument.CoreCreated));
                p.Modified = ParseDate(Value(core, EDocument.CoreModified));
                p.LastModifiedBy = Value(core, EDocument.CoreLastModifiedBy);
            }
        }

        private const string CorePropertiesContentType = "application/vnd.openxmlformats-package.core-properties+xml";

        /// <summary>
        /// Splits on '/', escapes each segment and joins them again, so the separators survive; "a
        /// b/c#d" becomes "a%20b/c%23d".
        /// </summary>
        private static string Escape(string partName)
        {
            string[] segments = partName.Split('/');
            for (int i = 0; i < segments.Length; i++)
                segments[i] = Uri.EscapeDataString(segments[i]);
            return string.Join("/", segments);
        }

        private static string Value(IDictionary<string, string> core, string name)
        {
            string value;
            // A missing key gives null rather than throwing, which leaves that package property
            // unset.
            return core.TryGetValue(name, out value) ? value : null;
        }

        internal static string FormatDate(DateTime? date)
        {
            if (date == null)
                return null;
            // A Local or Unspecified value is converted with ToUniversalTime, which treats
            // Unspecified as local time.
            DateTime d = date.Value.Kind == DateTimeKind.Utc ? date.Value : date.Value.ToUniversalTime();
            return d.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        internal static DateTime? ParseDate(string value)
        {
            DateTime d;
            // Null or non-matching text fails without throwing; on success the result has Kind Utc
            // because of AssumeUniversal with AdjustToUniversal.
            if (DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out d))
                return d;
            return null;
        }
    }

    /// <summary>
    /// The same provider under the name the signing service uses.
    /// </summary>
    public class OpenXMLFileProvider : OpenXMLStorageProvider
    {
    }
}
