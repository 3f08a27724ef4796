/*
 * Allocates a zero-filled byte array of the given length; negative lengths throw.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class ByteArrayFactory {
	internal static byte[] Create(int length) {
		return new byte[length];
	}
}
}
