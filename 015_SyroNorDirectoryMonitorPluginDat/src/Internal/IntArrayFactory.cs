/*
 * Returns a new int array of the given length with every element zero.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class IntArrayFactory
    {
        internal static int[] Create(int length)
        {
            return new int[length];
        }
    }
}
