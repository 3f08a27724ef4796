/*
 * Widens an int to decimal implicitly; every int value converts exactly.
 */
namespace PluginHelpers {
    internal sealed class IntConverter {

        internal static decimal ToDecimal(int value) {
            return value;
        }
    }
}
