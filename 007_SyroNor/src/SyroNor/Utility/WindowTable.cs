namespace SyroNor.Utility {
    internal sealed class WindowTable {
        /// <summary>
        /// Readonly null field; any dereference throws.
        /// </summary>
        internal static readonly WindowTable timerInitialized = null;
    }
}
