/*
 * Allocates an empty ToolStripItem array of the given size.
 */
using System.Windows.Forms;
using SyroNor.Utility.UI;
using SyroNor.Core.Plugin;
using SyroNor.Core.Logging;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class SelectionTree
    {
        /// <summary>
        /// Every slot starts null. Zero gives an empty array, and a negative size throws
        /// OverflowException.
        /// </summary>
        static internal ToolStripItem[] DeployForm(int fontList)
        {
            return new ToolStripItem[fontList];
        }
    }
}
