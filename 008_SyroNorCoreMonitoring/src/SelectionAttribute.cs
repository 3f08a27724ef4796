namespace SyroNor.Core.Monitoring {
    using System;
    using System.Reflection.Emit;

    internal sealed class SelectionAttribute {
        internal static RuntimeTypeHandle GenerateCondition() {
            // Handle of OpCodes, the static holder of IL opcode fields used with ILGenerator.
            return typeof(OpCodes).TypeHandle;
        }
    }
}
