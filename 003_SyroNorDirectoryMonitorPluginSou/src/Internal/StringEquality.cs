/*
 * Compares two strings by ordinal value, and two nulls count as equal.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class StringEquality
    {
        internal static bool AreEqual(string first, string second) =>
            first == second;


    }
}
