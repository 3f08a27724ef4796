namespace SyroNor.Core.Monitoring {
    using System.IO;

    internal sealed class DialogDesigner {
        /// <summary>
        /// A FileSystemWatcher raises change events only while its EnableRaisingEvents property is
        /// true.
        /// </summary>
        internal static FileSystemWatcher timerInitialized;
    }
}
