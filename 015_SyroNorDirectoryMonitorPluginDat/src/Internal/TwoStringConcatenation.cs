/*
 * Joins two strings in order; a null counts as empty, so the result is never null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class TwoStringConcatenation
    {
        internal static string Concat(string first, string second)
        {
            return first + second;
        }
    }
}
