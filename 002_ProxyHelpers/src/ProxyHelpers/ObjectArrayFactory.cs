/*
 * Allocates an object array of the given length, with every element null.
 */
namespace ProxyHelpers {
internal sealed class ObjectArrayFactory{
            internal static object[] Create(int length)
            {
                return new object[length];
            }
        }
}
