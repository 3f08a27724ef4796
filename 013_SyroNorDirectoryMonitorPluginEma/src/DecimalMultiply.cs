/*
 * Multiplies two decimals, throwing OverflowException when the product exceeds the range of
 * decimal.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DecimalMultiply {
        internal static decimal Multiply(decimal left, decimal right) {
            return left * right;
        }
    }
}
