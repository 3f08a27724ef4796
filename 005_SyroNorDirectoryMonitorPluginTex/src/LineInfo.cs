/*
 * Holds one static string shared across the assembly; as a static field it starts as null, not
 * empty.
 */
using SyroNor.Core.Plugin;
using SyroNor.Core.Plugin.UI;
using SyroNor.Utility.UI;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class LineInfo
    {
        internal static string fontList;
    }
}
