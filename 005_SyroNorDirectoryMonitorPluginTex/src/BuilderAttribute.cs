/*
 * Keeps a single assembly-wide static Action delegate, which stays null until something assigns
 * it.
 */
using SyroNor.Core.Plugin;
using SyroNor.DirectoryMonitor.Common;
using System;

namespace SyroNor.DirectoryMonitor.Plugin.TextLog
{
    internal sealed class BuilderAttribute
    {
        internal static Action fontList;
    }
}
