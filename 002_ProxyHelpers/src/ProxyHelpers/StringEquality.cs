/*
 * Compares two strings by value using ordinal comparison; two nulls are equal.
 */
namespace ProxyHelpers {
internal sealed class StringEquality{
            internal static bool AreEqual(string left, string right)
            {
                return left == right;
            }
        }
}
