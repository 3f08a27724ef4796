/*
 * Casts an object to Bitmap; null stays null, while any other non-Bitmap object throws
 * InvalidCastException.
 */
namespace ProxyHelpers {
internal sealed class BitmapConverter{
            internal static System.Drawing.Bitmap ToBitmap(object value)
            {
                return (System.Drawing.Bitmap)value;
            }
        }
}
