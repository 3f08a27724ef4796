/*
 * Compares two strings by ordinal content; two nulls are equal, and null never equals text.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringEquality
    {
        internal static bool AreEqual(string left, string right)
        {
            return left == right;
        }
    }
}
