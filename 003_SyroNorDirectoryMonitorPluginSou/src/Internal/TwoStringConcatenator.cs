/*
 * Joins two strings in order; a null operand counts as empty.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class TwoStringConcatenator
    {
        internal static string Concat(string first, string second) =>
            first + second;


    }
}
