/*
 * Static field that holds one shared SyslogOptionsView, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class OptionsViewHolder {

        internal static SyroNor.DirectoryMonitor.Plugin.Syslog.UI.SyslogOptionsView Value;
    }
}
