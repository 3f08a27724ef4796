namespace SyroNor.Core.Monitoring {
    using System;
    using System.Reflection;

    internal sealed class ControlAttribute {
        internal static UIntPtr GenerateCondition(ParameterInfo[] @as) {
            // A null array throws. A length is never negative, so the uint cast keeps its value.
            return (UIntPtr)(uint)@as.Length;
        }
    }
}
