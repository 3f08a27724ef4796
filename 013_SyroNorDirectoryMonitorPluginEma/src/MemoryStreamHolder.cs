/*
 * Holds one MemoryStream in a static slot shared app-wide, replaced on each assignment.
 */
using System.IO;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class MemoryStreamHolder {
        internal static MemoryStream Value;
    }
}
