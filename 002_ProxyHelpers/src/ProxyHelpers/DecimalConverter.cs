/*
 * Converts an int to decimal with no loss of value, so 42 becomes 42m.
 */
namespace ProxyHelpers {
internal sealed class DecimalConverter{
            internal static decimal FromInt32(int value)
            {
                return (decimal)value;
            }
        }
}
