/*
 * Keeps one shared AlphaFS FileSystemInfo in a static field, null until some caller assigns it.
 */
using Alphaleonis.Win32.Filesystem;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class FileSystemInfoHolder
    {
        internal static FileSystemInfo Value;
    }
}
