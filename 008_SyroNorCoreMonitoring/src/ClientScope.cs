namespace SyroNor.Core.Monitoring {
    internal sealed class ClientScope {
        internal static string GenerateCondition(string @as, string by, string @do, string fa) {
            // Null parts are skipped by concatenation, so "a", null, "b", "c" yields "abc".
            return @as + by + @do + fa;
        }
    }
}
