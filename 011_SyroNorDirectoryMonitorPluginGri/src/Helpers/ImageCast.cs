/*
 * Casts an object directly to Image: a non-Image throws InvalidCastException, while null passes
 * through unchanged.
 */
using System.Drawing;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ImageCast
    {
        internal static Image Cast(object value)
        {
            return (Image)value;
        }
    }
}
