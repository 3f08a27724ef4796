/*
 * Widens an int to decimal; the conversion is exact and never overflows.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DecimalConverter
    {
        internal static decimal FromInt32(int value)
        {
            return (decimal)value;
        }
    }
}
