/*
 * Holds the entry assembly version, set at startup by VersionManager.SetVersion and read by the
 * hostversion route.
 */
using System;

namespace OnlineSignerLocal.Host.Helpers
{
    public static class AssemblyManager
    {
        public static Version Version { get; private set; }

        public static void SetVersion(Version version)
        {
            Version = version;
        }
    }
}
