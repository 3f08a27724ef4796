/*
 * Joins all strings in the array in order; null elements count as empty.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class StringConcatenator
    {
        internal static string Concat(string[] parts) =>
            string.Concat(parts);


    }
}
