/*
 * Holds one static TextLogSettingsView reference shared across the assembly, initially null.
 */
using SyroNor.Utility.Xml;
using SyroNor.DirectoryMonitor.Plugin.TextLog.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class ReferenceStream
    {
        internal static TextLogSettingsView fontList;
    }
}
