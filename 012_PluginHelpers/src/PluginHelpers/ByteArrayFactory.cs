/*
 * Allocates a byte array filled with zeros; a negative length throws OverflowException.
 */
namespace PluginHelpers {
    internal sealed class ByteArrayFactory {

        internal static byte[] Create(int length) {
            return new byte[length];
        }
    }
}
