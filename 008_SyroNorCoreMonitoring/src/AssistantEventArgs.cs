namespace SyroNor.Core.Monitoring {
    using System.Reflection;

    internal sealed class AssistantEventArgs {
        internal static FieldInfo GenerateCondition(object @as) {
            // Yields null for null input or for any object that is not a FieldInfo.
            return @as as FieldInfo;
        }
    }
}
