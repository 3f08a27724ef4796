/*
 * Returns the runtime handle of the MonitoringEventTypes type, which Type.GetTypeFromHandle turns
 * back into a Type.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class MonitoringEventTypesTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(SyroNor.Core.Plugin.MonitoringEventTypes).TypeHandle;
        }
    }
}
