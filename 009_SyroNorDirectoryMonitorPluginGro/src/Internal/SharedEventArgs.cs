/*
 * Holds one static MonitoringEventArgs, shared by all callers and null until assigned.
 */
using SyroNor.Core.Plugin;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedEventArgs {
	internal static MonitoringEventArgs Value;
}
}
