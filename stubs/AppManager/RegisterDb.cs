// Stand-in for the maker's AppManager library (not served): the application's values in the registry under
// HKEY_CURRENT_USER\Software\AppManager, through Microsoft.Win32.Registry (Mono keeps it in files).
using Microsoft.Win32;

namespace AppManager
{
    public static class RegisterDb
    {
        private const string KeyPath = @"Software\AppManager";

        public static string GetValue(string key)
        {
            using (var regKey = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return regKey?.GetValue(key) as string;
            }
        }

        public static void SetKey(string key, string value)
        {
            using (var regKey = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                regKey.SetValue(key, value ?? string.Empty);
            }
        }
    }
}
