/*
 * Keeps one static MemoryStream reference shared by the assembly; it stays null until code assigns
 * it, and nothing here disposes it.
 */
using System.IO;
using System.Windows.Forms;
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.DirectoryMonitor.Common;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;
using SyroNor.Utility.Extensions;
using SyroNor.Utility.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class Device
    {
        internal static MemoryStream fontList;
    }
}
