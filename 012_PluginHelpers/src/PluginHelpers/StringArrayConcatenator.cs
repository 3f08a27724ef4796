/*
 * Joins a string array in order; null elements count as empty, and a null array throws.
 */
namespace PluginHelpers {
    internal sealed class StringArrayConcatenator {

        internal static string Concat(string[] values) {
            return string.Concat(values);
        }
    }
}
