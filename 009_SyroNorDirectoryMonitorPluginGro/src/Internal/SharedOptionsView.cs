/*
 * Holds one static GrowlOptionsView, shared by all callers and null until assigned.
 */
using SyroNor.DirectoryMonitor.Plugin.Growl.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedOptionsView {
	internal static GrowlOptionsView Value;
}
}
