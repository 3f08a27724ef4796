/*
 * Holds one Exception in a static slot shared app-wide, replaced on each assignment.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ExceptionHolder {
        internal static Exception Value;
    }
}
