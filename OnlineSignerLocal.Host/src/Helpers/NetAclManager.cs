/*
 * Registers the host address and port with the network ACL only when that pair differs from the
 * value stored under "Host", so unchanged settings skip the registration on later starts.
 */
using AppManager;
using OnlineSignerLocal.Common.Helpers;

namespace OnlineSignerLocal.Host.Helpers
{
    public class NetAclManager
    {
        public static void Add(string address, string portnumber)
        {
            if (!RegisterManager.Set("Host", address + ":" + portnumber))
            {
                "Register Host & Port ".AsConsoleMessage(LogLevel.System);
                NetAcl.AddAddress(address, portnumber);
            }
        }
    }
}
