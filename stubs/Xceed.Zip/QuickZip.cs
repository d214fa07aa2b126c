// Stands in for the commercial Xceed Zip for .NET library (Xceed.Zip.QuickZip), which cannot be had here.
// Only the Unzip overload eSigner calls; it hands on to System.IO.Compression.
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace Xceed.Zip
{
    public static class QuickZip
    {
        /// <summary>Extracts the entries whose names match one of the wildcard masks (in every folder when recursive).</summary>
        public static void Unzip(string zipFileName, string destinationFolder, bool replaceExistingFiles, bool recursive, bool preservePaths, params string[] filesToUnzip)
        {
            Regex[] masks = filesToUnzip.Select(m => new Regex("^" + Regex.Escape(m).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase)).ToArray();
            using (ZipArchive zip = ZipFile.OpenRead(zipFileName))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.Name == "" || (!recursive && entry.FullName.Contains("/")) || !masks.Any(m => m.IsMatch(entry.Name)))
                    {
                        continue;
                    }
                    string target = Path.Combine(destinationFolder, preservePaths ? entry.FullName : entry.Name);
                    if (File.Exists(target) && !replaceExistingFiles)
                    {
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
