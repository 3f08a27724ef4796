/*
 * A single shared static slot for a CancellationTokenSource, null until some caller assigns it.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class CancellationTokenSourceHolder
    {
        internal static System.Threading.CancellationTokenSource Value;
    }
}
