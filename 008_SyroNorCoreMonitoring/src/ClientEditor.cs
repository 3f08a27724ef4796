namespace SyroNor.Core.Monitoring {
    internal sealed class ClientEditor {
        /// <summary>
        /// No subclass is possible, so protected internal behaves exactly like internal.
        /// </summary>
        protected internal static readonly ClientEditor timerInitialized;
    }
}
