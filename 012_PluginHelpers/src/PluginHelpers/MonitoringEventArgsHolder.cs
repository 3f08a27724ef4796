/*
 * Static field that holds one shared MonitoringEventArgs, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class MonitoringEventArgsHolder {

        internal static SyroNor.Core.Plugin.MonitoringEventArgs Value;
    }
}
