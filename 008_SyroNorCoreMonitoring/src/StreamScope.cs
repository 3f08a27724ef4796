namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class StreamScope {
        internal static UIntPtr GenerateCondition(byte[] @as) {
            // Byte count as UIntPtr, so a 16-byte array gives 16. A null array throws.
            return (UIntPtr)(uint)@as.Length;
        }
    }
}
