/*
 * Unpacks an EDoc package, given as bytes, into a new GUID-named folder under the system temp path
 * and returns the files found directly in its EDoc/Documents folder. Extract saves the bytes as a
 * zip, rejects the package if any entry would resolve outside that folder, extracts everything,
 * then builds one FileDetails per document with ReadFromPath. Once every document has been read,
 * the temp folder and the saved archive are deleted together.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;
using OnlineImza.Core;

namespace EdocVerificationService.Utils
{
    public class EdocFilesExtractor
    {
        private const string FILE_CONTAINER = "EDoc/Documents";
        private const char SEPARATOR = '\\';
        private const string ZIP_EXTENSION = ".zip";
        public List<FileDetails> Extract(byte[] edocFile)
        {
            string currentDir = CreateTempPath();
            string fileName = System.Guid.NewGuid().ToString() + ZIP_EXTENSION;
            // The archive is saved inside the temp folder itself, so removing that folder also
            // removes the archive.
            string newPath = Path.Combine(currentDir, fileName);
            List<FileDetails> extracted = new List<FileDetails>();

            File.WriteAllBytes(newPath, edocFile);

            using (ZipFile zip = ZipFile.Read(newPath))
            {
                // The trailing separator stops a sibling folder that shares the prefix from
                // passing the check: with base "/tmp/abc/", the target "/tmp/abcd/x/" does not
                // match.
                string baseDir = Path.GetFullPath(currentDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Every entry is checked before anything is written, so a single bad entry means
                // nothing is extracted.
                foreach (ZipEntry entry in zip)
                {
                    string target = Path.GetFullPath(Path.Combine(currentDir, entry.FileName));
                    string targetDir = target.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (!targetDir.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("Entry is outside the target directory: " + entry.FileName);
                    }
                }
                // If an entry's file already exists, that entry is skipped and the existing file
                // is kept.
                zip.ExtractAll(currentDir, ExtractExistingFileAction.DoNotOverwrite);
            }

            // Only files directly in this folder are returned; files in its subfolders are not
            // included.
            string[] filePaths = Directory.GetFiles(Path.Combine(currentDir, FILE_CONTAINER));

            foreach (var path in filePaths)
            {
                extracted.Add(ReadFromPath(path));
            }
            DeleteTepmPath(currentDir);

            return extracted;

        }


        private FileDetails ReadFromPath(string path)
        {
            FileDetails file = new FileDetails();
            // The file name is taken as the text after the last backslash or directory separator,
            // unescaped as the package's part names are.
            string[] paths = path.Split(SEPARATOR, Path.DirectorySeparatorChar);
            file.RawData = File.ReadAllBytes(path);
            file.FileName = System.Uri.UnescapeDataString(paths[paths.Length - 1]);

            return file;
        }

        private string CreateTempPath()
        {
            string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString());
            Directory.CreateDirectory(path);
            return path;

        }

        private void DeleteTepmPath(string path)
        {

            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }

        }



    }
}
