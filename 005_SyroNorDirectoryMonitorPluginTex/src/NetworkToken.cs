/*
 * Holds one static object reference shared across the assembly, null until something assigns it.
 */
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class NetworkToken
    {
        internal static object fontList;
    }
}
