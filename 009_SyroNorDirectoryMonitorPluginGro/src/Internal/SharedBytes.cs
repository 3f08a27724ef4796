/*
 * Holds one static byte array, shared by all callers and null until assigned.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedBytes {
	internal static byte[] Value;
}
}
