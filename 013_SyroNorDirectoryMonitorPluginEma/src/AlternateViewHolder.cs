/*
 * Holds one AlternateView in a static slot that is shared app-wide and overwritten by each
 * assignment.
 */
using System.Net.Mail;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class AlternateViewHolder {
        internal static AlternateView Value;
    }
}
