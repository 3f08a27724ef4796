/*
 * Holds one MonitoringEventArgs in a static slot shared app-wide, replaced on each assignment.
 */
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class MonitoringEventArgsHolder {
        internal static MonitoringEventArgs Value;
    }
}
