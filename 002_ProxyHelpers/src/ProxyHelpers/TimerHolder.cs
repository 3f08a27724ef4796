/*
 * Holds one System.Timers.Timer in a static field, which is null at first.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
using System.Timers;
namespace ProxyHelpers {
    internal sealed class TimerHolder { internal static System.Timers.Timer Value; }
}
