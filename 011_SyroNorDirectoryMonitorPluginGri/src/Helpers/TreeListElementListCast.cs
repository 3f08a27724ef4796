/*
 * Views an object as IList<TreeListElement> with 'as', giving null when the object is null or does
 * not implement that interface.
 */
using SYSALIN.Controls.Grid.Data;
using System.Collections.Generic;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TreeListElementListCast
    {
        internal static IList<TreeListElement> As(object value)
        {
            return value as IList<TreeListElement>;
        }
    }
}
