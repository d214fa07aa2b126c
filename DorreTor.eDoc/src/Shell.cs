using System;
using System.Diagnostics;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Opens a file, folder or URL with the handler the system associates with it.
    /// </summary>
    internal class Shell
    {
        public string Path { get; set; }
        public string Verb { get; set; }

        /// <summary>
        /// False when nothing could be started for the path.
        /// </summary>
        public bool Execute()
        {
            try
            {
                ProcessStartInfo info;
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // Mono's shell execute starts no handler for documents or URLs; the
                    // desktop's opener does.
                    info = new ProcessStartInfo("xdg-open", "\"" + Path + "\"");
                    info.UseShellExecute = false;
                }
                else
                {
                    info = new ProcessStartInfo(Path);
                    info.UseShellExecute = true;
                    if (!string.IsNullOrEmpty(Verb))
                        info.Verb = Verb;
                }
                Process process = Process.Start(info);
                if (process != null)
                    process.Dispose();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
