namespace SyroNor.Core.Monitoring {
    using System.IO;

    internal sealed class ToolbarSerializer {
        internal static InternalBufferOverflowException GenerateCondition(object @as) {
            // Keeps only the watcher's buffer overflow error. Any other exception type yields
            // null.
            return @as as InternalBufferOverflowException;
        }
    }
}
