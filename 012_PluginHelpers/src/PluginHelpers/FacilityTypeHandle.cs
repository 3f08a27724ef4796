/*
 * Returns the runtime type handle of SyslogFacility, without needing an instance.
 */
namespace PluginHelpers {
    internal sealed class FacilityTypeHandle {

        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Syslog.SyslogFacility).TypeHandle;
        }
    }
}
