namespace SyroNor.Core.Monitoring {
    internal sealed class DiskTable {
        /// <summary>
        /// Readonly static: an assignment outside this class's static constructor fails to compile.
        /// </summary>
        internal static readonly DiskTable timerInitialized;
    }
}
