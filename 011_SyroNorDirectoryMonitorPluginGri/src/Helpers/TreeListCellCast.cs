/*
 * Converts an object to TreeListCell with 'as', so a mismatched or null input gives null instead
 * of throwing.
 */
using SYSALIN.Controls.Grid.Data;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TreeListCellCast
    {
        internal static TreeListCell As(object value)
        {
            return value as TreeListCell;
        }
    }
}
