/*
 * Holds one static MonitoringEventArgs reference shared across the assembly, null until assigned.
 */
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class ImageContext
    {
        internal static MonitoringEventArgs fontList;
    }
}
