/*
 * Concatenates the strings in order; null elements add nothing, and a null array throws.
 */
namespace ProxyHelpers {
internal sealed class StringArrayConcat{
            internal static string Join(string[] parts)
            {
                return string.Concat(parts);
            }
        }
}
