/*
 * Casts an object to a WinForms Control; null passes through, and any non-Control type throws
 * InvalidCastException.
 */
using System.Windows.Forms;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ControlCast {
        internal static Control Cast(object value) {
            return (Control)value;
        }
    }
}
