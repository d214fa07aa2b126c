using System.Collections.Specialized;
using System.Configuration;
using System.Linq;

namespace OnlineSignerLocal.Common.Helpers
{
    /// <summary>
    /// Reads name/value sections (NameValueSectionHandler) of the running program's config file.
    /// </summary>
    public class ConfigHelper : IConfigHelper
    {
        private static ConfigHelper _instance;

        private static readonly object _lockObject = new object();

        private ConfigHelper()
        {
        }

        public static ConfigHelper Instance
        {
            get
            {
                if (_instance == null)
                    lock (_lockObject)
                    {
                        return _instance ?? (_instance = new ConfigHelper());
                    }

                return _instance;
            }
        }

        /// <summary>
        /// Null when the section or the key is missing.
        /// </summary>
        public string GetAppSetting(string section, string key)
        {
            return GetSection(section)?[key];
        }

        /// <summary>
        /// The value split on ',' with each item trimmed; empty when the key is missing.
        /// </summary>
        public string[] GetSplitedAppSetting(string section, string key)
        {
            return GetAppSetting(section, key)?.Split(',').Select(item => item.Trim()).ToArray() ?? new string[0];
        }

        public string[] GetAllKeysAppSetting(string section)
        {
            return GetSection(section)?.AllKeys ?? new string[0];
        }

        private static NameValueCollection GetSection(string section)
        {
            return ConfigurationManager.GetSection(section) as NameValueCollection;
        }
    }
}
