/*
 * Holds one byte array in a shared static slot; each assignment replaces the stored reference.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ByteArrayHolder {
        internal static byte[] Value;
    }
}
