/*
 * Joins four strings in order; a null argument counts as empty, so the result is never null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class FourStringConcatenation
    {
        internal static string Concat(string first, string second, string third, string fourth)
        {
            return first + second + third + fourth;
        }
    }
}
