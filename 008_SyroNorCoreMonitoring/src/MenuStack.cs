namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class MenuStack {
        internal static MethodBase GenerateCondition(object @as) {
            // Accepts MethodInfo or ConstructorInfo, since both derive from MethodBase. Any other
            // object throws.
            return (MethodBase)@as;
        }
    }
}
