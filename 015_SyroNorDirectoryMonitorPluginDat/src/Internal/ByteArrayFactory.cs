/*
 * Returns a new zero-filled byte array; a negative length throws OverflowException.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ByteArrayFactory
    {
        internal static byte[] Create(int length)
        {
            return new byte[length];
        }
    }
}
