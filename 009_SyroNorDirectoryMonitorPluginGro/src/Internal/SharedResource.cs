/*
 * Holds one static Growl Resource, shared by all callers and null until assigned.
 */
using Growl.CoreLibrary;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedResource {
	internal static Resource Value;
}
}
