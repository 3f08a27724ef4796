/*
 * Compares two decimals by value, so 1.0m equals 1.00m even though their scales differ.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DecimalEqualityComparer
    {
        internal static bool AreEqual(decimal left, decimal right)
        {
            return left == right;
        }
    }
}
