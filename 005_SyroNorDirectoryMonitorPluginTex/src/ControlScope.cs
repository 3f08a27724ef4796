/*
 * Holds one static sequence of strings shared across the assembly; it starts out null.
 */
using System.Collections.Generic;
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class ControlScope
    {
        internal static IEnumerable<string> fontList;
    }
}
