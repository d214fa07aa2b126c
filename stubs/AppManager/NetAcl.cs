// Stand-in for the maker's AppManager library (not served): reserves the host URL for the current user with
// netsh where Windows has it; other systems need no reservation to listen.
using System;
using System.Diagnostics;

namespace AppManager
{
    public static class NetAcl
    {
        public static void AddAddress(string address, string port)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            var url = new UriBuilder(address) { Host = "+", Port = int.Parse(port) }.Uri.ToString();
            var startInfo = new ProcessStartInfo("netsh", $"http add urlacl url={url} user=\"{Environment.UserDomainName}\\{Environment.UserName}\"")
            {
                Verb = "runas",
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            using (var process = Process.Start(startInfo))
            {
                process?.WaitForExit();
            }
        }
    }
}
