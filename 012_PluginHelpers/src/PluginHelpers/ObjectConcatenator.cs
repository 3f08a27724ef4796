/*
 * Joins the string forms of two objects; a null argument adds nothing.
 */
namespace PluginHelpers {
    internal sealed class ObjectConcatenator {

        internal static string Concat(object first, object second) {
            return string.Concat(first, second);
        }
    }
}
