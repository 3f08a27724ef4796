/*
 * Tests two MonitoringEventArgs with !=, which compares references unless that type overloads the
 * operator.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class MonitoringEventArgsInequalityComparer
    {
        internal static bool AreNotEqual(SyroNor.Core.Plugin.MonitoringEventArgs left, SyroNor.Core.Plugin.MonitoringEventArgs right)
        {
            return left != right;
        }
    }
}
