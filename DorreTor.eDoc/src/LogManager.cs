using log4net;

namespace DorreTor.eDoc
{
    /// <summary>
    /// Holds the program's logger; Program registers it at start-up.
    /// </summary>
    internal static class LogManager
    {
        internal static class LoggerFormat
        {
            internal static ILog Logger { get; private set; }

            internal static void SetLogger(ILog logger)
            {
                Logger = logger;
            }
        }
    }
}
