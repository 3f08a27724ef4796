/*
 * Allocates a zero-filled byte array; a negative length throws OverflowException.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    internal sealed class ByteArrayFactory
    {
        internal static byte[] Create(int length) =>
            new byte[length];


    }
}
