namespace SyroNor.Utility {
    internal sealed class WindowResolver {
        /// <summary>
        /// Readonly and null for the process lifetime.
        /// </summary>
        internal static readonly WindowResolver timerInitialized = null;
    }
}
