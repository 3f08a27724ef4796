/*
 * Converts an object to DirectoryCell with 'as', so a mismatched or null input gives null instead
 * of throwing.
 */
using SYSALIN.Controls.Grid.Cells;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class DirectoryCellCast
    {
        internal static DirectoryCell As(object value)
        {
            return value as DirectoryCell;
        }
    }
}
