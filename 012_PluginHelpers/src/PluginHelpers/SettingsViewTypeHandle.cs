/*
 * Returns the runtime type handle of SyslogSettingsView, without needing an instance.
 */
namespace PluginHelpers {
    internal sealed class SettingsViewTypeHandle {

        internal static System.RuntimeTypeHandle Get() {
            return typeof(SyroNor.DirectoryMonitor.Plugin.Syslog.UI.SyslogSettingsView).TypeHandle;
        }
    }
}
