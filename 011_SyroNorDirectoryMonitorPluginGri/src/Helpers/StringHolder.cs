/*
 * Keeps one shared string in a static field, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringHolder
    {
        internal static string Value;
    }
}
