namespace SyroNor.Core.Monitoring {
    internal sealed class BitmapSite {
        /// <summary>
        /// Readonly static: outside code reads it, but only this class's static constructor may
        /// write it.
        /// </summary>
        internal static readonly BitmapSite timerInitialized;
    }
}
