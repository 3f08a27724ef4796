/*
 * Clears the caller's long? variable through ref, so its HasValue becomes false.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class NullableInt64Reset
    {
        internal static void Reset(ref System.Nullable<long> value)
        {
            value = default(long?);
        }
    }
}
