/*
 * Holds one EmailerOptionsView in a static slot shared app-wide, replaced on each assignment.
 */
using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class EmailerOptionsViewHolder {
        internal static EmailerOptionsView Value;
    }
}
