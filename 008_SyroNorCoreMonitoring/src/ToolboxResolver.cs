namespace SyroNor.Core.Monitoring {
    using System;
    using System.Reflection;

    internal sealed class ToolboxResolver {
        internal static UIntPtr GenerateCondition(FieldInfo[] @as) {
            // Field count as UIntPtr. An empty array gives zero rather than throwing.
            return (UIntPtr)(uint)@as.Length;
        }
    }
}
