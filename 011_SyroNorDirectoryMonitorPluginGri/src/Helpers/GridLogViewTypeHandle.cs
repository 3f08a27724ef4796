/*
 * Returns the runtime type handle of GridLogView, from which callers can recover its Type through
 * Type.GetTypeFromHandle.
 */
using SyroNor.DirectoryMonitor.Plugin.GridLog.UI;
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class GridLogViewTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(GridLogView).TypeHandle;
        }
    }
}
