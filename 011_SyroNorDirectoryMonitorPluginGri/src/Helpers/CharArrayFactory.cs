/*
 * Allocates a new char array of the given length, every element '\0' at first.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class CharArrayFactory
    {
        internal static char[] Create(int length)
        {
            return new char[length];
        }
    }
}
