namespace SyroNor.Utility {
    internal sealed class ViewService {
        /// <summary>
        /// Always null; protected internal on a sealed type means internal.
        /// </summary>
        protected internal static readonly ViewService timerInitialized = null;
    }
}
