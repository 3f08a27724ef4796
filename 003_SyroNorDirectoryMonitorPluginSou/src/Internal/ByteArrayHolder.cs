/*
 * Holds one byte array in a static field shared by every reader.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;

    internal sealed class ByteArrayHolder
    {
        internal static byte[] Value;

    }
}
