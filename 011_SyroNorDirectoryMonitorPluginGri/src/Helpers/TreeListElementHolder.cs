/*
 * Keeps one shared TreeListElement in a static field, null until some caller assigns it.
 */
using SYSALIN.Controls.Grid.Data;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TreeListElementHolder
    {
        internal static TreeListElement Value;
    }
}
