/*
 * Stores one MemoryStream in a static field that starts out null.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
using System.Timers;
namespace ProxyHelpers {
    internal sealed class MemoryStreamHolder { internal static System.IO.MemoryStream Value; }
}
