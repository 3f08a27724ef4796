/*
 * A single shared static slot for a MemoryStream, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class MemoryStreamHolder
    {
        internal static System.IO.MemoryStream Value;
    }
}
