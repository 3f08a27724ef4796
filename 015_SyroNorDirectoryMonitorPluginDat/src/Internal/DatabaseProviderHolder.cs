/*
 * A single shared static slot for a BaseDatabaseProvider, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DatabaseProviderHolder
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.BaseDatabaseProvider Value;
    }
}
