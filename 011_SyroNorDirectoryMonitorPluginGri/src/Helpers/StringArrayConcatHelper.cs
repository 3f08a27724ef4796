/*
 * Joins an array's strings in order; null elements count as empty, and a null array throws.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringArrayConcatHelper
    {
        internal static string Concat(string[] values)
        {
            return string.Concat(values);
        }
    }
}
