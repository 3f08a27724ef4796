/*
 * Allocates a string array whose elements all start as null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class StringArrayFactory
    {
        internal static string[] Create(int length) =>
            new string[length];


    }
}
