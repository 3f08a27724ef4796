/*
 * Holds one static string, shared by all callers and null until assigned.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal
{
    internal sealed class SharedString
    {
        internal static string Value;
    }
}
