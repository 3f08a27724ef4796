/*
 * Holds one static MemoryStream, shared by all callers and null until assigned.
 */
using System.IO;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal {
internal sealed class SharedMemoryStream {
	internal static MemoryStream Value;
}
}
