namespace SyroNor.Core.Monitoring {
    internal sealed class AddinService {
        /// <summary>
        /// No subclass is possible, so protected internal behaves exactly like internal.
        /// </summary>
        protected internal static readonly AddinService timerInitialized;
    }
}
