/*
 * Holds one CancellationTokenSource in a static slot shared app-wide, replaced on each assignment.
 */
using System.Threading;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class CancellationSourceHolder {
        internal static CancellationTokenSource Value;
    }
}
