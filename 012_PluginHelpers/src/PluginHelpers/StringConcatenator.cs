/*
 * Joins three strings with +; null parts act as empty, so the result is never null.
 */
namespace PluginHelpers {
    internal sealed class StringConcatenator {

        internal static string Concat(string first, string second, string third) {
            return first + second + third;
        }
    }
}
