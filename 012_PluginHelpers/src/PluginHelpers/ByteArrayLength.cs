/*
 * Returns a byte array's length as nuint; a null array throws NullReferenceException.
 */
namespace PluginHelpers {
    internal sealed class ByteArrayLength {

        internal static nuint Get(byte[] values) {
            return (nuint)values.Length;
        }
    }
}
