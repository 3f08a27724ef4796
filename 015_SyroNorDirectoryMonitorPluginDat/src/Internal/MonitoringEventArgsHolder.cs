/*
 * A single shared static slot for MonitoringEventArgs, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class MonitoringEventArgsHolder
    {
        internal static SyroNor.Core.Plugin.MonitoringEventArgs Value;
    }
}
