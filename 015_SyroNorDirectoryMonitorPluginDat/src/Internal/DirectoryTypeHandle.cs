/*
 * Returns the runtime handle of Model.Directory, not System.IO.Directory; Type.GetTypeFromHandle
 * recovers the Type.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DirectoryTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Database.Model.Directory).TypeHandle;
        }
    }
}
