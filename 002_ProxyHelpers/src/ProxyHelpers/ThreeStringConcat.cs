/*
 * Joins three strings from left to right; null parts become empty, so "a", null, "c" gives "ac".
 */
namespace ProxyHelpers {
internal sealed class ThreeStringConcat{
            internal static string Join(string first, string second, string third)
            {
                return first + second + third;
            }
        }
}
