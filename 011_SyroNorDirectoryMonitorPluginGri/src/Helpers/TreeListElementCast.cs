/*
 * Casts an object directly to TreeListElement; a wrong type throws InvalidCastException and null
 * passes through.
 */
using SYSALIN.Controls.Grid.Data;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TreeListElementCast
    {
        internal static TreeListElement Cast(object value)
        {
            return (TreeListElement)value;
        }
    }
}
