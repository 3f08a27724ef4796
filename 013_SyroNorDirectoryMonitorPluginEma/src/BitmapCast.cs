/*
 * Casts an object to Bitmap, throwing InvalidCastException for other types and passing null
 * through.
 */
using System.Drawing;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class BitmapCast {
        internal static Bitmap Cast(object value) {
            return (Bitmap)value;
        }
    }
}
