/*
 * Converts an object to FileCell with 'as', so a mismatched or null input gives null instead of
 * throwing.
 */
using SYSALIN.Controls.Grid.Cells;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class FileCellCast
    {
        internal static FileCell As(object value)
        {
            return value as FileCell;
        }
    }
}
