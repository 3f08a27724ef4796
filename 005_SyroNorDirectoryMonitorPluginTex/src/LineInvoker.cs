/*
 * Holds one assembly-wide static Type reference, which starts out null.
 */
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using System;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class LineInvoker
    {
        internal static Type fontList;
    }
}
