/*
 * Static field that holds one shared sequence of strings, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class StringSequenceHolder {

        internal static System.Collections.Generic.IEnumerable<string> Value;
    }
}
