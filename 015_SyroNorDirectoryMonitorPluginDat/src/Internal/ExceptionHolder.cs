/*
 * A single shared static slot for an Exception, null until some caller assigns it.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class ExceptionHolder
    {
        internal static System.Exception Value;
    }
}
