/*
 * Tests two MonitoringEventArgs with !=, which compares references unless that type overloads the
 * operator.
 */
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class MonitoringEventArgsComparer {
	internal static bool NotEqual(MonitoringEventArgs left, MonitoringEventArgs right) {
		return left != right;
	}
}
}
