/*
 * Allocates a zero-filled byte array of the given length; a negative length throws.
 */
namespace ProxyHelpers {
internal sealed class ByteArrayFactory{
            internal static byte[] Create(int length)
            {
                return new byte[length];
            }
        }
}
