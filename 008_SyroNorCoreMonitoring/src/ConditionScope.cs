namespace SyroNor.Core.Monitoring {
    internal sealed class ConditionScope {
        /// <summary>
        /// No derived type can exist, which makes protected internal equal to internal.
        /// </summary>
        protected internal static readonly ConditionScope timerInitialized;
    }
}
