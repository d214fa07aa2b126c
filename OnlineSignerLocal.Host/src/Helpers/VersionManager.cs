/*
 * Reports the application version and polls a remote version file for updates. Check starts a
 * timer that fires at once and then every CheckUpdatePeriod seconds. Each tick, serialized by a
 * lock, downloads the server version and compares it with the local version file. On a mismatch
 * the user is asked: accepting starts the updater elevated, stops the host and kills the process,
 * while declining disposes the timer and disables further checks. SetVersion titles the console
 * and records the assembly version for the hostversion route.
 */
using OnlineSignerLocal.Common.Helpers;
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.IO.Compression;
using Timer = System.Threading.Timer;

namespace OnlineSignerLocal.Host.Helpers
{
    public static class VersionManager
    {
        private static readonly object _lockObject = new object();
        /// <summary>
        /// These static fields read configuration on first use of the class. ftpUrl is the base of
        /// the version download and the updater's first argument.
        /// </summary>
        private static readonly string ftpUrl = ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "FtpUrl");
        private static readonly string defaultVersion = ConfigHelper.Instance.GetAppSetting("HostConfiguration", "DefaultVersion");
        /// <summary>
        /// Set when the user declines an update, so any tick already queued returns at once.
        /// </summary>
        private static bool dontCheck = false;
        private static Timer timer;

        public static void Check()
        {
            // The period setting is in seconds: 3600 gives a tick every 3,600,000 ms. The timer is
            // kept in a static field so it stays referenced and can be disposed from the callback.
            timer = new Timer(Check, null, 0, 1000 * Convert.ToInt32(ConfigHelper.Instance.GetAppSetting("HostConfiguration", "CheckUpdatePeriod")));
        }

        public static string GetFullVersion()
        {
            // Uses the fixed name version.v beside the executable, while the update check uses the
            // configured VersionFileName.
            var versionFilepath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "version.v");

            if (File.Exists(versionFilepath))
            {
                // The file text is returned as is, including any trailing newline.
                return File.ReadAllText(versionFilepath);
            }

            return defaultVersion;
        }

        private static void Check(Object state)
        {
            // A tick that starts while another is still waiting on the message box blocks here
            // instead of showing a second prompt.
            lock (_lockObject)
            {
                try
                {
                    if (dontCheck) return;

                    "Checking Version ....".AsConsoleMessage(LogLevel.System);

                    string version = string.Empty;

                    using (WebClient wc = new WebClient())
                    {
                        version = wc.DownloadString(Path.Combine(ftpUrl, ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "VersionFileName")));
                    }

                    $"Server Version  : {version}".AsConsoleMessage(LogLevel.System);

                    string baseFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    string currentFile = Assembly.GetExecutingAssembly().Location;

                    string versionFilepath = Path.Combine(baseFolder, ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "VersionFileName"));

                    // A missing local version file is created with the default version, so a first
                    // run compares against that value.
                    if (!File.Exists(versionFilepath))
                    {
                        using (FileStream fs = new FileStream(versionFilepath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                        {
                            using (StreamWriter sw = new StreamWriter(fs))
                            {
                                sw.Write(defaultVersion);
                            }
                        }
                    }

                    string currentVersion = File.ReadAllText(versionFilepath);

                    // Plain string comparison, so any difference, even whitespace, counts as a new
                    // version.
                    if (version != currentVersion)
                    {
                        if (MessageBox.Show("Yeni versiya mövcuddur. Yeniləmək isdəyirsiniz?", "Onlayn İmzalayıcı yenilənmə", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                            == DialogResult.Yes)
                        {
                            // Arguments are joined with spaces, so spaces inside each value are
                            // replaced with "%20%" to keep every value a single argument.
                            ProcessStartInfo processInfo = new ProcessStartInfo(Path.Combine(baseFolder, ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "UpdaterExeFileName")),
                            ftpUrl.Replace(" ", "%20%") + " " + baseFolder.Replace(" ", "%20%") + " " + ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "UpdateFolderName").Replace(" ", "%20%") + " " + currentFile.Replace(" ", "%20%") + " " + ConfigHelper.Instance.GetAppSetting("UpdaterConfiguration", "UpdateUpdFileName").Replace(" ", "%20%"));

                            // The runas verb asks Windows to start the updater with elevated
                            // rights.
                            processInfo.Verb = "runas";

                            // the host serves on until the updater has started
                            Process.Start(processInfo);

                            // Disposing the timer before stopping the host means no new ticks are
                            // scheduled during shutdown.
                            timer.Dispose();

                            HostStartup.StopHosting();

                            // Kill ends the process at once, so Main never resumes from
                            // Console.ReadKey.
                            Process.GetCurrentProcess().Kill();
                        }

                        else
                        {
                            timer.Dispose();
                            dontCheck = true;
                        }
                    }
                    else
                    {
                        $"Version is up to date ".AsConsoleMessage(LogLevel.System);
                    }
                    $"Current version  : {currentVersion}".AsConsoleMessage(LogLevel.System);

                }
                catch (Exception ex)
                {
                    // Any failure, such as an unreachable server, is only written to stderr. The
                    // timer keeps running and the next tick retries.
                    Console.Error.WriteLine(ex.ToString());
                }
            }
        }


        public static void SetVersion()
        {
            // The title shows the entry assembly name and the full version text.
            Console.Title = Assembly.GetEntryAssembly().GetName().Name + " - [" + VersionManager.GetFullVersion() + "]";
            AssemblyManager.SetVersion(Assembly.GetEntryAssembly().GetName().Version);
            "Sync Version with Register...".AsConsoleMessage(LogLevel.System);
        }
    }
}
