/*
 * Returns a string array's element count as a native unsigned integer; a null array throws.
 */
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class StringArrayLengthHelper
    {
        internal static nuint GetLength(string[] array)
        {
            return (nuint)array.Length;
        }
    }
}
