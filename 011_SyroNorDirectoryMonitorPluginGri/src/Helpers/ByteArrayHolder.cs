/*
 * Keeps one shared byte array in a static field, null until assigned.
 */
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ByteArrayHolder
    {
        internal static byte[] Value;
    }
}
