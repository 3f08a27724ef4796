/*
 * Casts an object to Bitmap; a non-Bitmap value throws InvalidCastException, while null passes
 * through.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using System.Drawing;

    internal sealed class BitmapCaster
    {
        internal static Bitmap ToBitmap(object value) =>
            (Bitmap)value;


    }
}
