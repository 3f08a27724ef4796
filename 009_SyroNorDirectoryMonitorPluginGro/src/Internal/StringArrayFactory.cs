/*
 * Allocates a string array of the given length, with every element starting null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class StringArrayFactory {
	internal static string[] Create(int length) {
		return new string[length];
	}
}
}
