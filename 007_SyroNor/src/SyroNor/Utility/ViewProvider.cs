namespace SyroNor.Utility {
    internal sealed class ViewProvider {
        /// <summary>
        /// Readonly and null; guard any member access.
        /// </summary>
        internal static readonly ViewProvider timerInitialized = null;
    }
}
