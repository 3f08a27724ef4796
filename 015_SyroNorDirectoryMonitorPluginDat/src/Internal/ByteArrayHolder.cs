/*
 * A single shared static byte-array slot, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ByteArrayHolder
    {
        internal static byte[] Value;
    }
}
