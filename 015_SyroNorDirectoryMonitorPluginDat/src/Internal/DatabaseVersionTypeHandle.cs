/*
 * Returns the runtime handle of the Model.DatabaseVersion type; Type.GetTypeFromHandle turns it
 * back into a Type.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DatabaseVersionTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Database.Model.DatabaseVersion).TypeHandle;
        }
    }
}
