/*
 * Registers the eDocValidator event source under the DorreTor event log; any failure, such as the
 * source already existing, is ignored.
 */
using System.Diagnostics;

// Installs event source for application

namespace DorreTor.eDoc
{
    class RunOnStartup
    {
        internal static void InstallApplication()
        {
            try
            {
                InstallEventSource();
            }
            catch
            {
            }
        }

        static void InstallEventSource()
        {
            EventLog.CreateEventSource("eDocValidator", "DorreTor");
        }
    }
}
