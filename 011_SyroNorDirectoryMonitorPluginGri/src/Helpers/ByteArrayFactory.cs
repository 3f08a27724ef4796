/*
 * Allocates a new zero-filled byte array of the requested length; a negative length throws.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ByteArrayFactory
    {
        internal static byte[] Create(int length)
        {
            return new byte[length];
        }
    }
}
