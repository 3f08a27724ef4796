namespace SyroNor.Core.Monitoring {
    internal sealed class BitmapManager {
        /// <summary>
        /// Readonly, so it can be assigned only in this class's static constructor or field
        /// initializer.
        /// </summary>
        internal static readonly BitmapManager timerInitialized;
    }
}
