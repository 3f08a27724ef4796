/*
 * Compares two strings by ordinal value; two nulls are equal, while null and "" are not.
 */
namespace PluginHelpers {
    internal sealed class StringEquality {

        internal static bool AreEqual(string left, string right) {
            return left == right;
        }
    }
}
