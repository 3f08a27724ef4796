/*
 * Allocates a new string array of the given length, with every slot starting as null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringArrayFactory
    {
        internal static string[] Create(int length)
        {
            return new string[length];
        }
    }
}
