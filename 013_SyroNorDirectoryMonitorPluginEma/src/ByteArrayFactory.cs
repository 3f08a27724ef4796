/*
 * Allocates a zeroed byte array, throwing OverflowException when the length is negative.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ByteArrayFactory {
        internal static byte[] Create(int length) {
            return new byte[length];
        }
    }
}
