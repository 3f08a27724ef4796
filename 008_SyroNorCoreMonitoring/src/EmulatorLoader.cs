namespace SyroNor.Core.Monitoring {
    using System.Collections.Generic;
    using SyroNor.Core.Monitoring.Snapshot;

    internal sealed class EmulatorLoader {
        internal static ICollection<StaticFileInfo> GenerateCondition(object @as) {
            // A List<StaticFileInfo> passes, but a collection of another element type yields null.
            return @as as ICollection<StaticFileInfo>;
        }
    }
}
