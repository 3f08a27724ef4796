/*
 * Returns the runtime type handle of the Syslog Properties.Resources class, without needing an
 * instance.
 */
namespace PluginHelpers {
    internal sealed class ResourcesTypeHandle {

        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Syslog.Properties.Resources).TypeHandle;
        }
    }
}
