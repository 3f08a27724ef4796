/*
 * A single shared static slot for a Model.ProcessInfo, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ProcessInfoHolder
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.Model.ProcessInfo Value;
    }
}
