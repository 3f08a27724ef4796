/*
 * A single shared static string slot, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class StringHolder
    {
        internal static string Value;
    }
}
