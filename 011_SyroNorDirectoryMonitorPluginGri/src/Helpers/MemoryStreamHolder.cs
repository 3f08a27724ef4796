/*
 * Keeps one shared MemoryStream in a static field, null until some caller assigns it.
 */
using System.IO;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class MemoryStreamHolder
    {
        internal static MemoryStream Value;
    }
}
