/*
 * Holds one NAudio IWavePlayer in a static field visible across the assembly.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using NAudio.Wave;

    internal sealed class WavePlayerHolder
    {
        internal static IWavePlayer Value;

    }
}
