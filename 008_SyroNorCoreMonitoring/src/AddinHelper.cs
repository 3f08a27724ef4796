namespace SyroNor.Core.Monitoring {
    using System.IO;

    internal sealed class AddinHelper {
        internal static FileSystemWatcher GenerateCondition(object @as) {
            // Returns null rather than throwing when the object is not a FileSystemWatcher.
            return @as as FileSystemWatcher;
        }
    }
}
