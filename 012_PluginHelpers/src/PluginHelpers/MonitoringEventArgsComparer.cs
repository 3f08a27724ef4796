/*
 * Returns the result of != on two MonitoringEventArgs; this is reference inequality unless that
 * type overloads the operator.
 */
namespace PluginHelpers {
    internal sealed class MonitoringEventArgsComparer {

        internal static bool NotEqual(SyroNor.Core.Plugin.MonitoringEventArgs left, SyroNor.Core.Plugin.MonitoringEventArgs right) {
            return left != right;
        }
    }
}
