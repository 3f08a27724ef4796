namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class AspectScope {
        internal static MethodInfo GenerateCondition(object @as) {
            // A direct cast, so input that is not a MethodInfo throws InvalidCastException. Null
            // passes through as null.
            return (MethodInfo)@as;
        }
    }
}
