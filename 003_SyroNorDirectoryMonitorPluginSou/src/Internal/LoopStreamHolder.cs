/*
 * Holds one LoopStream in a static field shared by every reader.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;

    internal sealed class LoopStreamHolder
    {
        internal static LoopStream Value;

    }
}
