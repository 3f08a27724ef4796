/*
 * Holds one Type in a static field visible across the assembly.
 */
namespace SyroNor.DirectoryMonitor.Plugin.Sounds.Internal
{
    using SyroNor.DirectoryMonitor.Plugin.Sounds;
    using System;

    internal sealed class TypeHolder
    {
        internal static Type Value;

    }
}
