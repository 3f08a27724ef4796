namespace SyroNor.Core.Monitoring {
    internal sealed class CommandManager {
        internal static byte[] GenerateCondition(int @as) {
            // A negative size throws OverflowException and zero returns an empty array. Every
            // element starts at zero.
            return new byte[@as];
        }
    }
}
