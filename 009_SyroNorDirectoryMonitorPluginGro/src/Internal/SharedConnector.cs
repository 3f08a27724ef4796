/*
 * Holds one static GrowlConnector, shared by all callers and null until assigned.
 */
using Growl.Connector;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedConnector {
	internal static GrowlConnector Value;
}
}
