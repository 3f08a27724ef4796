/*
 * Allocates an object array of null entries, throwing OverflowException when the length is
 * negative.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ObjectArrayFactory {
        internal static object[] Create(int length) {
            return new object[length];
        }
    }
}
