/*
 * Returns the runtime type handle of the aliased class, so a handle-based lookup resolves to that
 * class and not to any other type called Resources.
 */
using System;
using Resources = SyroNor.DirectoryMonitor.Plugin.Emailer.AssemblyOptions; // the Resources class is AssemblyOptions

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ResourcesTypeHandle {
        internal static RuntimeTypeHandle Get() {
            return typeof(Resources).TypeHandle;
        }
    }
}
