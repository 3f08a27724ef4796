/*
 * Reports whether two MonitoringEventArgs differ using !=, which compares references unless that
 * type defines its own operator.
 */
namespace ProxyHelpers {
internal sealed class EventArgsComparer{
            internal static bool AreDifferent(SyroNor.Core.Plugin.MonitoringEventArgs left, SyroNor.Core.Plugin.MonitoringEventArgs right)
            {
                return left != right;
            }
        }
}
