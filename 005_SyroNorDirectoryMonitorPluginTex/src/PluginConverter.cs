/*
 * Holds one static FormClosedEventHandler delegate for the assembly, null until a handler is
 * assigned.
 */
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class PluginConverter
    {
        internal static FormClosedEventHandler fontList;
    }
}
