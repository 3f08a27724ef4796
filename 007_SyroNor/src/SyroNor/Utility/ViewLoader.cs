namespace SyroNor.Utility {
    internal sealed class ViewLoader {
        /// <summary>
        /// Readonly null field; it never refers to a loader.
        /// </summary>
        protected internal static readonly ViewLoader timerInitialized = null;
    }
}
