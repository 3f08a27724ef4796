/*
 * A single shared static slot for a System.Type, null until some caller assigns it.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class TypeHolder
    {
        internal static System.Type Value;
    }
}
