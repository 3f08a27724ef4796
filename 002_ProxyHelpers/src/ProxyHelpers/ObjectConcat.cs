/*
 * Joins the string forms of two objects; a null object counts as an empty string.
 */
namespace ProxyHelpers {
internal sealed class ObjectConcat{
            internal static string Join(object first, object second)
            {
                return string.Concat(first, second);
            }
        }
}
