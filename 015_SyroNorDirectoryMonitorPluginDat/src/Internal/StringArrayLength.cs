/*
 * Returns the array's length as nuint without loss, because lengths are never negative; a null
 * array throws.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class StringArrayLength
    {
        internal static nuint GetLength(string[] values)
        {
            return (nuint)values.Length;
        }
    }
}
