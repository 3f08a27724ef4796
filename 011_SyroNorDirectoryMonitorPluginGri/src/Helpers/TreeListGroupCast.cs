/*
 * Casts an object directly to TreeListGroup; a wrong type throws InvalidCastException and null
 * passes through.
 */
using SYSALIN.Controls.Grid.Data;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TreeListGroupCast
    {
        internal static TreeListGroup Cast(object value)
        {
            return (TreeListGroup)value;
        }
    }
}
