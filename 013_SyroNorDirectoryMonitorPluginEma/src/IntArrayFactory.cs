/*
 * Allocates a zero-filled int array, throwing OverflowException when the length is negative.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class IntArrayFactory {
        internal static int[] Create(int length) {
            return new int[length];
        }
    }
}
