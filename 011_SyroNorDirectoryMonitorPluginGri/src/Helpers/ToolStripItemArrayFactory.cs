/*
 * Allocates a ToolStripItem array of the given length whose slots start null and wait to be
 * filled.
 */
using System.Windows.Forms;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ToolStripItemArrayFactory
    {
        internal static ToolStripItem[] Create(int length)
        {
            return new ToolStripItem[length];
        }
    }
}
