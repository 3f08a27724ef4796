/*
 * Returns true when the first decimal is smaller than or equal to the second.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DecimalLessOrEqual {
        internal static bool Compare(decimal left, decimal right) {
            return left <= right;
        }
    }
}
