/*
 * Returns the runtime type handle of the Resources class from the Properties namespace, without
 * needing an instance.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using System;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.Properties;

    internal sealed class ResourcesTypeHandle
    {
        internal static RuntimeTypeHandle Get() =>
            typeof(Resources).TypeHandle;


    }
}
