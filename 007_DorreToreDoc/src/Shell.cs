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
                ProcessStartInfo info = new ProcessStartInfo(Path);
                info.UseShellExecute = true;
                if (!string.IsNullOrEmpty(Verb))
                    info.Verb = Verb;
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
