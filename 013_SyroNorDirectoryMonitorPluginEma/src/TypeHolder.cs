/*
 * Holds one System.Type in a static slot shared app-wide, replaced on each assignment.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class TypeHolder {
        internal static Type Value;
    }
}
