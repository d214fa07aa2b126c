using System;
using System.IO;
using System.Windows.Forms;

namespace eSigner
{
    static class Program
    {
        public static Main main;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string fileName = args.Length > 0 ? Path.GetFullPath(args[0]) : "";
            // Main works with Document, Resources, Content and temp both relative to the current folder and below its own folder
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Application.ExecutablePath));
            foreach (string folder in new string[] { "Document", "Resources", "Content", "temp" })
            {
                Directory.CreateDirectory(folder);
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            main = fileName == "" ? new Main() : new Main(fileName);
            Application.Run(main);
        }
    }
}
