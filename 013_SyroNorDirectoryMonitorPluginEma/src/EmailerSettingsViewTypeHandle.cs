/*
 * Returns the RuntimeTypeHandle of EmailerSettingsView so callers can resolve the type or its
 * members from the handle without naming the type directly.
 */
using System;
using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class EmailerSettingsViewTypeHandle {
        internal static RuntimeTypeHandle Get() {
            return typeof(EmailerSettingsView).TypeHandle;
        }
    }
}
