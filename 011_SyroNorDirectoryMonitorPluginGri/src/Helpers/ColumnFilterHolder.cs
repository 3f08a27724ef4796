/*
 * Keeps one shared ColumnFilter in a static field, null until some caller assigns it.
 */
using SYSALIN.Controls.Grid.Filter;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ColumnFilterHolder
    {
        internal static ColumnFilter Value;
    }
}
