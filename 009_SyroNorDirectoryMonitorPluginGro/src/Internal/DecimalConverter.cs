/*
 * Widens an int to decimal; every int value converts exactly, without rounding.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class DecimalConverter {
	internal static decimal FromInt32(int value) {
		return (decimal)value;
	}
}
}
