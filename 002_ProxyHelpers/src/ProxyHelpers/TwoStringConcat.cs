/*
 * Appends the second string to the first; a null string counts as empty.
 */
namespace ProxyHelpers {
internal sealed class TwoStringConcat{
            internal static string Join(string first, string second)
            {
                return first + second;
            }
        }
}
