namespace SyroNor.Core.Monitoring {
    internal sealed class DomainResolver {
        internal static object[] GenerateCondition(int @as) {
            // Every slot starts null. A negative size throws OverflowException.
            return new object[@as];
        }
    }
}
