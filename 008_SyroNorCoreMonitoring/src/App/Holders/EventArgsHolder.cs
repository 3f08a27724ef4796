/*
 * Stores a single static MonitoringEventArgs; each new assignment replaces the previous one.
 */
using SyroNor.Core.Plugin;
namespace App.Holders
{
    internal sealed class EventArgsHolder
    {
        internal static SyroNor.Core.Plugin.MonitoringEventArgs LastEvent;
    }
}
