/*
 * Keeps one shared Image in a static field, null until some caller assigns it.
 */
using System.Drawing;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ImageHolder
    {
        internal static Image Value;
    }
}
