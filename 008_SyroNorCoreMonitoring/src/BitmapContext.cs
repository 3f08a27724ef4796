namespace SyroNor.Core.Monitoring {
    internal sealed class BitmapContext {
        /// <summary>
        /// This declaration has no initializer, so the field keeps the reference default of null.
        /// </summary>
        internal static readonly BitmapContext timerInitialized;
    }
}
