/*
 * Reports whether two pointer-sized values differ by comparing their raw numeric values.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class IntPtrInequalityComparer
    {
        internal static bool AreNotEqual(System.IntPtr left, nint right)
        {
            return left != right;
        }
    }
}
