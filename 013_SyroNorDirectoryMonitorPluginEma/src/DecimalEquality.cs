/*
 * Compares two decimals by numeric value, so 1.0m and 1.00m count as equal.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DecimalEquality {
        internal static bool AreEqual(decimal left, decimal right) {
            return left == right;
        }
    }
}
