namespace SyroNor.Core.Monitoring {
    internal sealed class ActivitySerializer {
        /// <summary>
        /// One slot per type, not per instance, shared by every caller in the AppDomain.
        /// </summary>
        internal static readonly ActivitySerializer timerInitialized;
    }
}
