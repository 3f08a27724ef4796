/*
 * A single shared static slot for a System.Timers.Timer, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class TimerHolder
    {
        internal static System.Timers.Timer Value;
    }
}
