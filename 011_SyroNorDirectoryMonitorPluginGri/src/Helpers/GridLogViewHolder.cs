/*
 * Keeps one shared GridLogView instance in a static field, null until some caller assigns it.
 */
using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class GridLogViewHolder
    {
        internal static GridLogView Value;
    }
}
