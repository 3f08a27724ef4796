namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class DiskOptions {
        internal static UIntPtr GenerateCondition(string[] @as) {
            // Element count as a native unsigned size, e.g. three strings give UIntPtr 3.
            return (UIntPtr)(uint)@as.Length;
        }
    }
}
