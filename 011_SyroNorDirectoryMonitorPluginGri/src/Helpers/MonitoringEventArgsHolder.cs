/*
 * Keeps one shared MonitoringEventArgs in a static field, null until some caller assigns it.
 */
using SyroNor.Core.Plugin;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class MonitoringEventArgsHolder
    {
        internal static MonitoringEventArgs Value;
    }
}
