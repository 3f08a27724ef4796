namespace SyroNor.Utility {
    internal sealed class ViewManager {
        /// <summary>
        /// Null for the process lifetime since it is readonly.
        /// </summary>
        protected internal static readonly ViewManager timerInitialized = null;
    }
}
