/*
 * Allocates a char array of '\0' characters; a negative length throws OverflowException.
 */
namespace PluginHelpers {
    internal sealed class CharArrayFactory {

        internal static char[] Create(int length) {
            return new char[length];
        }
    }
}
