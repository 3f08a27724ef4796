/*
 * Holds one SoundsSettingsView in a static field readable from any code in the assembly.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using SyroNor.DirectoryMonitor.Plugin.Sounds.UI;

    internal sealed class SettingsViewHolder
    {
        internal static SoundsSettingsView Value;

    }
}
