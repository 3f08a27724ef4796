/*
 * Static field that holds one shared byte array, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class ByteArrayHolder {

        internal static byte[] Value;
    }
}
