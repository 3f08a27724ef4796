/*
 * Returns the runtime type handle of the Resources class from the plugin's Properties namespace.
 */
using System;
using SyroNor.DirectoryMonitor.Plugin.Growl.Properties;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class ResourcesTypeHandle {
	internal static RuntimeTypeHandle Get() {
		return typeof(Resources).TypeHandle;
	}
}
}
