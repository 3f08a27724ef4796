/*
 * Converts a string to a Growl Resource through the Resource type's conversion operator.
 */
using Growl.CoreLibrary;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class StringResourceConverter {
	internal static Resource FromString(string value) {
		return (Resource)value;
	}
}
}
