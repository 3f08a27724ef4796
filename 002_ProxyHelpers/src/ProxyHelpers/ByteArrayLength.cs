/*
 * Returns a byte array's element count as nuint; a null array throws NullReferenceException.
 */
namespace ProxyHelpers {
internal sealed class ByteArrayLength{
            internal static nuint Get(byte[] values)
            {
                return (nuint)values.Length;
            }
        }
}
