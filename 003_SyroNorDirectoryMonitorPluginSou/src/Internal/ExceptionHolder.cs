/*
 * Holds one Exception in a static field shared by every reader.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using System;

    internal sealed class ExceptionHolder
    {
        internal static Exception Value;

    }
}
