/*
 * Returns true when two IntPtr values differ, for example a handle against IntPtr.Zero.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class IntPtrInequality {
        internal static bool AreNotEqual(IntPtr left, IntPtr right) {
            return left != right;
        }
    }
}
