/*
 * Three levels that ConsoleExtensions prints in brackets before each message.
 */
namespace OnlineSignerLocal.Common.Helpers
{
    public enum LogLevel
    {
        System,
        Info,
        Message
    }
}
