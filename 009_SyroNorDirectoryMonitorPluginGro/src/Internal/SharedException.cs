/*
 * Holds one static Exception, shared by all callers and null until assigned.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Growl.Internal
{
    internal sealed class SharedException
    {
        internal static Exception Value;
    }
}
