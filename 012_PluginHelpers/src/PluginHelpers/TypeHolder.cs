/*
 * Static field that holds one shared System.Type, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class TypeHolder {

        internal static System.Type Value;
    }
}
