/*
 * Keeps values in RegisterDb in step with the configuration. Set writes a key only when its stored
 * value differs, and SetAll syncs the app id, license key, executable folder and full version at
 * startup.
 */
using AppManager;
using OnlineSignerLocal.Common.Helpers;
using System.IO;
using System.Reflection;

namespace OnlineSignerLocal.Host.Helpers
{
    public class RegisterManager
    {
        public static bool Set(string key, string value)
        {
            // Returns false when it had to write a new or changed value, and true when the value
            // was already equal. NetAclManager relies on this to detect a changed host.
            if (RegisterDb.GetValue(key) != value)
            {
                RegisterDb.SetKey(key, value);
                return false;
            }
            else
                return true;
        }

        public static void SetAll()
        {
            // Return values are ignored here; each call just writes any changed value.
            Set("AppId", ConfigHelper.Instance.GetAppSetting("HostConfiguration", "AppId"));
            Set("LicenseKey", ConfigHelper.Instance.GetAppSetting("HostConfiguration", "LicenseKey"));
            Set("AppDirectory", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            Set("AppCurrentVersion ", VersionManager.GetFullVersion());
        }
    }
}
