/*
 * Casts an object directly to ImageListStreamer; a wrong type throws InvalidCastException and null
 * passes through.
 */
using System.Windows.Forms;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ImageListStreamerCast
    {
        internal static ImageListStreamer Cast(object value)
        {
            return (ImageListStreamer)value;
        }
    }
}
