/*
 * Holds one System.Timers.Timer in a static slot shared app-wide, replaced on each assignment.
 */
using System.Timers;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class TimerHolder {
        internal static Timer Value;
    }
}
