/*
 * Returns a byte array's length as UIntPtr; a null array throws NullReferenceException.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal
{
    internal sealed class ByteArrayLength
    {
        internal static UIntPtr Get(byte[] bytes) {
            return (UIntPtr)bytes.Length;
        }
    }
}
