/*
 * Compares two MonitoringEventArgs with ==, which is reference equality unless that type overloads
 * the operator.
 */
using SyroNor.Core.Plugin;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class MonitoringEventArgsEquality
    {
        internal static bool AreEqual(MonitoringEventArgs left, MonitoringEventArgs right)
        {
            return left == right;
        }
    }
}
