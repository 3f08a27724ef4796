/*
 * Casts an object to Bitmap; a null stays null, other non-Bitmap types throw.
 */
using System.Drawing;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class BitmapConverter {
	internal static Bitmap FromObject(object value) {
		return (Bitmap)value;
	}
}
}
