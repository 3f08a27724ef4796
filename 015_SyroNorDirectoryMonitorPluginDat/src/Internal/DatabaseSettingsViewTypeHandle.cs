/*
 * Returns the runtime handle of the DatabaseSettingsView type; Type.GetTypeFromHandle turns it
 * back into a Type.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DatabaseSettingsViewTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Database.UI.DatabaseSettingsView).TypeHandle;
        }
    }
}
