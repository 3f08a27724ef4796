/*
 * Returns the runtime type handle of the Resources class, from which callers can recover its Type
 * through Type.GetTypeFromHandle.
 */
using SyroNor.DirectoryMonitor.Plugin.GridLog.Properties;
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ResourcesTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(Resources).TypeHandle;
        }
    }
}
