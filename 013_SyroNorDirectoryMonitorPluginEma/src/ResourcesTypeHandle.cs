using System;
using SyroNor.DirectoryMonitor.Plugin.Emailer.Properties;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ResourcesTypeHandle {
        /// <summary>
        /// Gives the type handle of the generated Resources class without loading any resource.
        /// </summary>
        internal static RuntimeTypeHandle Get() {
            return typeof(Resources).TypeHandle;
        }
    }
}
