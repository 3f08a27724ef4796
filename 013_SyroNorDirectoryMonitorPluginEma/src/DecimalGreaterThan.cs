/*
 * Returns true only when the first decimal is strictly larger than the second.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DecimalGreaterThan {
        internal static bool Compare(decimal left, decimal right) {
            return left > right;
        }
    }
}
