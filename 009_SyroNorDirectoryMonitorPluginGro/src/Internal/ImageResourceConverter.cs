/*
 * Converts an Image to a Growl Resource through the Resource type's conversion operator.
 */
using System.Drawing;
using Growl.CoreLibrary;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class ImageResourceConverter {
	internal static Resource FromImage(Image image) {
		return (Resource)image;
	}
}
}
