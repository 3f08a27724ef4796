/*
 * Declares two callback delegate signatures and three small enums for three-step and two-state
 * values, with no logic.
 */
namespace Sentinels
{
    internal delegate void TimerWaitCallback(System.IntPtr lpParameter, int TimerOrWaitFired);
    internal enum Stage
    {
        First,
        Second,
        Third,
    }
    internal delegate void NotificationHandler(object sender, WebRequestEventArgs e);
    internal enum Toggle
    {
        /// <summary>
        /// Off is the first member and so equals zero, which makes an unset Toggle read as Off.
        /// </summary>
        Off,
        On,
    }
    internal enum Switch
    {
        Disabled,
        Enabled,
    }
}
