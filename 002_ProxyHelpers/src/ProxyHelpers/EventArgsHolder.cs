/*
 * Keeps one MonitoringEventArgs in a static field shared by every caller.
 */
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
namespace ProxyHelpers {
internal sealed class EventArgsHolder{
        internal static MonitoringEventArgs Value;
    }
}
