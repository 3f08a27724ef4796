/*
 * Applies the != operator to two MonitoringEventArgs values, so the result follows whatever
 * inequality that type defines.
 */
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class MonitoringEventArgsInequality {
        internal static bool AreNotEqual(MonitoringEventArgs left, MonitoringEventArgs right) {
            return left != right;
        }
    }
}
