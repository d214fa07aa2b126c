/*
 * Entry point: ensures a single instance and optionally hides the console. It then prepares
 * version info, certificates, registry values and the URL ACL before opening the host and starting
 * update checks. Order matters: the ACL is registered before the listener opens, and StartHosting
 * must finish before VersionManager.Check can stop it. Any startup exception is logged and shown
 * in a message box.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AppManager;
using OnlineSignerLocal.Common.Helpers;
using OnlineSignerLocal.Host.Helpers;

namespace OnlineSignerLocal.Host
{
    internal class Program
    {
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        private static readonly string appId = ConfigHelper.Instance.GetAppSetting("HostConfiguration", "AppId");
        private static string url;
        private static string port;
        private const int SW_HIDE = 0;

        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // The Global\ prefix makes the mutex name visible across all sessions, so a second
                // instance is detected even from another user's login.
                using (var mutex = new Mutex(false, "Global\\" + appId))
                {
                    // A zero timeout tests ownership without waiting.
                    if (!mutex.WaitOne(0, false))
                    {
                        "Program already is running !".AsConsoleMessage(LogLevel.Info);

                        MessageBox.Show("Program already is running !", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Convert.ToBoolean accepts "true" or "false" in any case; any other text
                    // throws a FormatException that the catch below handles.
                    if (Convert.ToBoolean(ConfigHelper.Instance.GetAppSetting("HostConfiguration", "HideConsoleWindow")))
                    {
                        // SW_HIDE (0) tells ShowWindow to hide the console window.
                        ShowWindow(GetConsoleWindow(), SW_HIDE);
                    }

                    ConsoleWindowMode.QuickEditMode(false);

                    // UTF-8 output lets non-ASCII messages print correctly.
                    Console.OutputEncoding = Encoding.UTF8;

                    VersionManager.SetVersion();

                    CertificateManager.Install();

                    RegisterManager.SetAll();

                    url = ConfigHelper.Instance.GetAppSetting("HostConfiguration", "Url");
                    port = ConfigHelper.Instance.GetAppSetting("HostConfiguration", "Port");

                    NetAclManager.Add(url, port);

                    HostStartup.StartHosting(url, port);

                    VersionManager.Check();

                    // Blocks the main thread while the host and timer run on pool threads.
                    // Pressing a key ends Main and releases the mutex.
                    Console.ReadKey();
                }
            }
            catch (Exception ex)
            {
                ex.ToString().AsConsoleMessage(LogLevel.Info);

                MessageBox.Show("Xəta baş verdi.", "Critical Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            }
        }
    }
}
