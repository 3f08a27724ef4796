/*
 * Returns the runtime handle of System.Object, the root type of every class.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ObjectTypeHandle
    {
        internal static RuntimeTypeHandle Get()
        {
            return typeof(object).TypeHandle;
        }
    }
}
