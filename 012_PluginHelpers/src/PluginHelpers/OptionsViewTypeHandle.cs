/*
 * Returns the runtime type handle of SyslogOptionsView, without needing an instance.
 */
namespace PluginHelpers {
    internal sealed class OptionsViewTypeHandle {

        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Syslog.UI.SyslogOptionsView).TypeHandle;
        }
    }
}
