/*
 * Static field that holds one shared System.Timers.Timer, null until something assigns it.
 */
namespace PluginHelpers {
    internal sealed class TimerHolder {

        internal static System.Timers.Timer Value;
    }
}
