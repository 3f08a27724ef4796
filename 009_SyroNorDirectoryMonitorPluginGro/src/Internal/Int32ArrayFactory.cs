/*
 * Allocates an int array of the given length, all zeros; negative lengths throw.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class Int32ArrayFactory {
	internal static int[] Create(int length) {
		return new int[length];
	}
}
}
