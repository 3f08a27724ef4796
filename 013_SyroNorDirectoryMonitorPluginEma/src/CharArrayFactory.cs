/*
 * Allocates a char array filled with '\0', throwing OverflowException for a negative length.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class CharArrayFactory {
        internal static char[] Create(int length) {
            return new char[length];
        }
    }
}
