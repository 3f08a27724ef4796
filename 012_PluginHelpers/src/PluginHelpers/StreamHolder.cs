/*
 * Static field that holds one shared Stream, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class StreamHolder {

        internal static System.IO.Stream Value;
    }
}
