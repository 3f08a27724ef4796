/*
 * Joins three strings in order; any null operand counts as empty.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class ThreeStringConcatenator
    {
        internal static string Concat(string first, string second, string third) =>
            first + second + third;


    }
}
