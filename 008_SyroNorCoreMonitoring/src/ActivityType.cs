namespace SyroNor.Core.Monitoring {
    internal sealed class ActivityType {
        /// <summary>
        /// Readonly: only a static constructor of this class could give it a value.
        /// </summary>
        internal static readonly ActivityType timerInitialized;
    }
}
