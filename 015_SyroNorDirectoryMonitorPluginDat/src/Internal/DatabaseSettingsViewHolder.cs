/*
 * A single shared static slot for a DatabaseSettingsView, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class DatabaseSettingsViewHolder
    {
        internal static SyroNor.DirectoryMonitor.Plugin.Database.UI.DatabaseSettingsView Value;
    }
}
