/*
 * Holds one static TextLogOptionsView reference shared across the assembly, null until assigned.
 */
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;
using System.Windows.Forms;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class StubCollection
    {
        internal static TextLogOptionsView fontList;
    }
}
