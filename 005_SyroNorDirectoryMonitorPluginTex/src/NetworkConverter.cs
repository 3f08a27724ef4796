/*
 * Holds one static TextLogView reference shared across the assembly; it stays null until assigned.
 */
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.Utility.UI;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NetworkConverter
    {
        internal static TextLogView fontList;
    }
}
