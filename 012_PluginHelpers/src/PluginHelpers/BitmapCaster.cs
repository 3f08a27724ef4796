/*
 * Casts an object to Bitmap; null passes through, while any other type throws
 * InvalidCastException.
 */
namespace PluginHelpers {
    internal sealed class BitmapCaster {

        internal static System.Drawing.Bitmap Cast(object value) {
            return ((System.Drawing.Bitmap)(value));
        }
    }
}
