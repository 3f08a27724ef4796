/*
 * Static field that holds one shared SyslogSettingsView, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class SettingsViewHolder {

        internal static SyroNor.DirectoryMonitor.Plugin.Syslog.UI.SyslogSettingsView Value;
    }
}
