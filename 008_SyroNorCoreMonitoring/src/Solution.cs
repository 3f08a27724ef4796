namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class Solution {
        internal static ConstructorInfo GenerateCondition(object @as) {
            // Throws InvalidCastException for input that is not a ConstructorInfo, unlike the
            // as-based variant.
            return (ConstructorInfo)@as;
        }
    }
}
