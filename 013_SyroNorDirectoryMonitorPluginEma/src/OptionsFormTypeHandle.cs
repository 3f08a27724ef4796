/*
 * Returns the RuntimeTypeHandle of OptionsForm so callers can resolve the form type from the
 * handle without naming it.
 */
using System;
using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class OptionsFormTypeHandle {
        internal static RuntimeTypeHandle Get() {
            return typeof(OptionsForm).TypeHandle;
        }
    }
}
