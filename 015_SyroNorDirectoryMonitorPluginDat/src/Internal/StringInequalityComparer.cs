/*
 * Returns true when the strings differ in ordinal content or when exactly one of them is null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class StringInequalityComparer
    {
        internal static bool AreNotEqual(string left, string right)
        {
            return left != right;
        }
    }
}
