/*
 * Returns a string array's length as nuint; null input throws NullReferenceException.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using System;

    internal sealed class StringArrayHelper
    {
        internal static nuint GetLength(string[] values) =>
            (nuint)values.Length;


    }
}
