/*
 * Writes a message to the console, prefixed with the local time and the level's name.
 */
using System;

namespace OnlineSignerLocal.Common.Helpers
{
    public static class ConsoleExtensions
    {
        public static void AsConsoleMessage(this string message, LogLevel logLevel)
        {
            Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] [{logLevel}] {message}");
        }
    }
}
