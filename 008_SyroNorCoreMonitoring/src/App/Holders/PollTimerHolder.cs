/*
 * Keeps one System.Timers.Timer in a static field, null until assigned.
 */
using System.Timers;
namespace App.Holders
{
    internal sealed class PollTimerHolder
    {
        internal static System.Timers.Timer PollTimer;
    }
}
