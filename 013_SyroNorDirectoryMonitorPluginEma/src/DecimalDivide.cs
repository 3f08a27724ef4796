/*
 * Divides two decimals, throwing DivideByZeroException when the divisor is zero, and
 * OverflowException if the quotient is out of range.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class DecimalDivide {
        internal static decimal Divide(decimal left, decimal right) {
            return left / right;
        }
    }
}
