/*
 * Keeps one shared Type reference in a static field, null until some caller assigns it.
 */
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class TypeHolder
    {
        internal static Type Value;
    }
}
