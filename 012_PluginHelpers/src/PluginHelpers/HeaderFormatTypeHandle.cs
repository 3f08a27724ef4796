/*
 * Returns the runtime type handle of SyslogHeaderFormat, without needing an instance.
 */
namespace PluginHelpers {
    internal sealed class HeaderFormatTypeHandle {

        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Syslog.SyslogHeaderFormat).TypeHandle;
        }
    }
}
