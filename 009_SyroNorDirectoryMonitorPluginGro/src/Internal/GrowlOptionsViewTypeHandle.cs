/*
 * Returns the runtime type handle of GrowlOptionsView, the same handle that
 * typeof(GrowlOptionsView) yields.
 */
using System;
using SyroNor.DirectoryMonitor.Plugin.Growl.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class GrowlOptionsViewTypeHandle {
	internal static RuntimeTypeHandle Get() {
		return typeof(GrowlOptionsView).TypeHandle;
	}
}
}
