/*
 * Holds one CancellationTokenSource in a static field that is null until assigned.
 */
using SyroNor.DirectoryMonitor.Plugin.ExecuteApplications;
using System.Threading;
namespace ProxyHelpers {
    internal sealed class CancellationHolder { internal static System.Threading.CancellationTokenSource Value; }
}
