/*
 * Declares reading one string setting by section name and key.
 */
namespace OnlineSignerLocal.Common.Helpers
{
    public interface IConfigHelper
    {
        string GetAppSetting(string section, string key);
    }
}
