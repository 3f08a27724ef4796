/*
 * Holds one MemoryStream in a static field shared by all code that reads it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using System.IO;

    internal sealed class MemoryStreamHolder
    {
        internal static MemoryStream Value;

    }
}
