/*
 * Returns a string array's element count as UIntPtr, throwing NullReferenceException for a null
 * array.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class StringArrayLength {
        internal static UIntPtr Length(string[] array) {
            return (UIntPtr)array.Length;
        }
    }
}
