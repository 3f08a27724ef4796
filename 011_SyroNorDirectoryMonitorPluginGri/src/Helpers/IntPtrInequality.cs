/*
 * Reports whether two native-sized pointer values differ, since nint and IntPtr share one
 * representation.
 */
using System;
namespace SyroNor.DirectoryMonitor.Plugin.GridLog.Helpers
{
    internal sealed class IntPtrInequality
    {
        internal static bool NotEqual(IntPtr left, nint right)
        {
            return left != right;
        }
    }
}
