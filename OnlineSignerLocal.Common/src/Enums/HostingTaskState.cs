/*
 * Two hosting task states: Stopped is 0, Running is 1.
 */
namespace OnlineSignerLocal.Common.Enums
{
    public enum HostingTaskState
    {
        Stopped,
        Running
    }
}
