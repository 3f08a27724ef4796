/*
 * Returns a new char array of the given length with every element '\0'.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class CharArrayFactory
    {
        internal static char[] Create(int length)
        {
            return new char[length];
        }
    }
}
