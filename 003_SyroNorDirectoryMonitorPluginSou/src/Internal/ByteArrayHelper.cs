/*
 * Returns a byte array's length as nuint; null input throws NullReferenceException.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using System;

    internal sealed class ByteArrayHelper
    {
        internal static nuint GetLength(byte[] bytes) =>
            (nuint)bytes.Length;


    }
}
