/*
 * Allocates a zero-filled byte array of the given length.
 */
using System.Windows.Forms;
using SyroNor.Core.Logging;
using SyroNor.Core.Plugin;
using SyroNor.Utility.UI;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class ToolbarConverter
    {
        /// <summary>
        /// Zero returns an empty array, and a negative length throws OverflowException.
        /// </summary>
        static internal byte[] DeployForm(int fontList)
        {
            return new byte[fontList];
        }
    }
}
