/*
 * Holds one SoundController in a static field visible across the assembly.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;

    internal sealed class SoundControllerHolder
    {
        internal static SoundController Value;

    }
}
