/*
 * Holds one EmailerSettingsView in a static slot shared app-wide, replaced on each assignment.
 */
using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class EmailerSettingsViewHolder {
        internal static EmailerSettingsView Value;
    }
}
