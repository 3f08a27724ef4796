namespace SyroNor.Utility {
    internal sealed class ViewSet {
        /// <summary>
        /// Readonly null field; reading it always yields null.
        /// </summary>
        protected internal static readonly ViewSet timerInitialized = null;
    }
}
