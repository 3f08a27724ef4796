namespace SyroNor.Core.Monitoring {
    internal sealed class DialogResolver {
        /// <summary>
        /// No subclass is possible, so protected internal behaves exactly like internal.
        /// </summary>
        protected internal static readonly DialogResolver timerInitialized;
    }
}
