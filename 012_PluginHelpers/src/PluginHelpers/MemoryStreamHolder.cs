/*
 * Static field that holds one shared MemoryStream, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class MemoryStreamHolder {

        internal static System.IO.MemoryStream Value;
    }
}
