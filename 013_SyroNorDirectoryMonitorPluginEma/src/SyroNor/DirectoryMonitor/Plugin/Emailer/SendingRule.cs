/*
 * Declares five sending-rule values as a plain int-backed enum.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer
{
    public enum SendingRule
    {
        /// <summary>
        /// Zero, so an unset SendingRule defaults to None.
        /// </summary>
        None,
        NumberOfEvents,
        Inactivity,
        Schedule,
        Burst
    }
}
