/*
 * Holds one string in a static slot shared app-wide, replaced on each assignment.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringHolder {
        internal static string Value;
    }
}
