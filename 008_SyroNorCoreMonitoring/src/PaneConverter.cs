namespace SyroNor.Core.Monitoring {
    internal sealed class PaneConverter {
        internal static string[] GenerateCondition(object @as) {
            // Only a string[] passes. An object[] that holds strings still yields null.
            return @as as string[];
        }
    }
}
