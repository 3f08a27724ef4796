namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class PathQueue {
        internal static MethodBase GenerateCondition(object @as) {
            // The soft form of the MethodBase cast: a mismatch gives null instead of throwing.
            return @as as MethodBase;
        }
    }
}
