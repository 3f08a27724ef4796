/*
 * Compares two Guid values with ==, which is true when all their bytes match.
 */
namespace PluginHelpers {
    internal sealed class GuidComparer {

        internal static bool AreEqual(System.Guid left, System.Guid right) {
            return left == right;
        }
    }
}
