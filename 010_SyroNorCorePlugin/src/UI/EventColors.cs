using System.Drawing;

namespace SyroNor.Core.Plugin.UI
{
    /// <summary>
    /// The colour the plugins' windows show each event kind in.
    /// </summary>
    public static class EventColors
    {
        /// <summary>
        /// The colour of the event kind: green for new, blue for modified, red for deleted and
        /// orange for renamed items (darker for directories); black for any other kind.
        /// </summary>
        public static Color GetColor(MonitoringEventTypes eventType)
        {
            switch (eventType)
            {
                case MonitoringEventTypes.FileCreated:
                    return Color.Green;
                case MonitoringEventTypes.FileChanged:
                    return Color.Blue;
                case MonitoringEventTypes.FileDeleted:
                    return Color.Red;
                case MonitoringEventTypes.FileRenamed:
                    return Color.DarkOrange;
                case MonitoringEventTypes.DirectoryCreated:
                    return Color.DarkGreen;
                case MonitoringEventTypes.DirectoryChanged:
                    return Color.DarkBlue;
                case MonitoringEventTypes.DirectoryDeleted:
                    return Color.DarkRed;
                case MonitoringEventTypes.DirectoryRenamed:
                    return Color.Chocolate;
                default:
                    return Color.Black;
            }
        }
    }
}
