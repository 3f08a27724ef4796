/*
 * Allocates a new object array of the given length, with every slot starting as null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ObjectArrayFactory
    {
        internal static object[] Create(int length)
        {
            return new object[length];
        }
    }
}
