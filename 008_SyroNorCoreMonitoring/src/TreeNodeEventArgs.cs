namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class TreeNodeEventArgs {
        internal static Type[] GenerateCondition(int @as) {
            // All entries start null and must be filled before the array is used as a Type list.
            return new Type[@as];
        }
    }
}
