/*
 * Tests two Guids for equality by comparing all 128 bits of their values.
 */
using System;

namespace SyroNor.DirectoryMonitor.Plugin.Database.Internal
{
    internal sealed class GuidEqualityComparer
    {
        internal static bool AreEqual(Guid left, Guid right)
        {
            return left == right;
        }
    }
}
