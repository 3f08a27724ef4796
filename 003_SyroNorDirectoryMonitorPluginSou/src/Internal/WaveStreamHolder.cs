/*
 * Holds one NAudio WaveStream in a static field visible across the assembly.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using NAudio.Wave;

    internal sealed class WaveStreamHolder
    {
        internal static WaveStream Value;

    }
}
