/*
 * Keeps one shared Exception in a static field, null until some caller assigns it.
 */
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class ExceptionHolder
    {
        internal static Exception Value;
    }
}
