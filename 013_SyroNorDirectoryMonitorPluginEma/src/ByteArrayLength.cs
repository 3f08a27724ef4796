/*
 * Returns a byte array's element count as UIntPtr, throwing NullReferenceException for a null
 * array.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer.Helpers {
    internal sealed class ByteArrayLength {
        internal static UIntPtr Length(byte[] array) {
            return (UIntPtr)array.Length;
        }
    }
}
