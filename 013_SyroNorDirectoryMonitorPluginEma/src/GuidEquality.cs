/*
 * Compares two Guids by value, so separate instances with identical bytes are equal.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class GuidEquality {
        internal static bool AreEqual(Guid left, Guid right) {
            return left == right;
        }
    }
}
