/*
 * Appends second to first, with null treated as empty, so "a" plus null gives "a".
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringConcatHelper
    {
        internal static string Concat(string first, string second)
        {
            return first + second;
        }
    }
}
