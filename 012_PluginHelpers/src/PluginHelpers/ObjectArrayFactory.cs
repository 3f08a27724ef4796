/*
 * Allocates an object array whose slots all start as null; a negative length throws.
 */
namespace PluginHelpers {
    internal sealed class ObjectArrayFactory {

        internal static object[] Create(int length) {
            return new object[length];
        }
    }
}
