/*
 * Casts an object to MethodInfo; null passes through, and any other type throws
 * InvalidCastException.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class MethodInfoConverter
    {
        internal static System.Reflection.MethodInfo Convert(object value)
        {
            return (System.Reflection.MethodInfo)value;
        }
    }
}
