/*
 * Compares strings by ordinal content rather than by reference; two nulls count as equal.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class StringEqualityComparer
    {
        internal static bool AreEqual(string left, string right)
        {
            return left == right;
        }
    }
}
