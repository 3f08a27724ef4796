/*
 * Clears the caller's int? variable through ref, so its HasValue becomes false.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class NullableInt32Reset
    {
        internal static void Reset(ref System.Nullable<int> value)
        {
            value = default(int?);
        }
    }
}
