namespace SyroNor.Utility {
    internal sealed class WindowFactory {
        /// <summary>
        /// Always null because it is readonly; do not dereference.
        /// </summary>
        protected internal static readonly WindowFactory timerInitialized = null;
    }
}
