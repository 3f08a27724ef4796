namespace SyroNor.Core.Monitoring {
    internal sealed class LineSerializer {
        internal static char[] GenerateCondition(int @as) {
            // Characters start as '\0', so size 4 gives four NUL characters, not spaces.
            return new char[@as];
        }
    }
}
