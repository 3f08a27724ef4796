/*
 * Tests two AlphaFS FileSystemInfo values with the != operator, so the result follows whatever
 * inequality that type defines.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class FileSystemInfoInequality
    {
        internal static bool NotEqual(Alphaleonis.Win32.Filesystem.FileSystemInfo left, Alphaleonis.Win32.Filesystem.FileSystemInfo right)
        {
            return left != right;
        }
    }
}
