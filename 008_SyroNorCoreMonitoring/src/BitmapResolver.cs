namespace SyroNor.Core.Monitoring {
    internal sealed class BitmapResolver {
        /// <summary>
        /// Mutable static, so an assignment is seen by every caller in the AppDomain.
        /// </summary>
        internal static EventLogUserDetection timerInitialized;
    }
}
