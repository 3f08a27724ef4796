/*
 * Joins three strings in order; a null argument counts as empty, so the result is never null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ThreeStringConcatenation
    {
        internal static string Concat(string first, string second, string third)
        {
            return first + second + third;
        }
    }
}
