/*
 * Allocates an object array whose slots all start as null.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class ObjectArrayFactory
    {
        internal static object[] Create(int length) =>
            new object[length];


    }
}
