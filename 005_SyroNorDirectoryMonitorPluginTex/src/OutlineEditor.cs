/*
 * Holds one static byte array shared across the assembly; it is null until assigned.
 */
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class OutlineEditor
    {
        internal static byte[] fontList;
    }
}
