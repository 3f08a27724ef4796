namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class CommandScope {
        internal static ConstructorInfo GenerateCondition(object @as) {
            // Because this uses as, input that is not a ConstructorInfo yields null, so callers
            // must check before use.
            return @as as ConstructorInfo;
        }
    }
}
