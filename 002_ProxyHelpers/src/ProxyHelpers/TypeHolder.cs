/*
 * Holds one System.Type in a static field shared across the process.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
using System.Timers;
namespace ProxyHelpers {
    internal sealed class TypeHolder { internal static System.Type Value; }
}
