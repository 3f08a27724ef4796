/*
 * Returns the RuntimeTypeHandle of EmailerOptionsView so callers can resolve the type or its
 * members from the handle without naming the type directly.
 */
using System;
using SyroNor.DirectoryMonitor.Plugin.Emailer.UI;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class EmailerOptionsViewTypeHandle {
        internal static RuntimeTypeHandle Get() {
            return typeof(EmailerOptionsView).TypeHandle;
        }
    }
}
