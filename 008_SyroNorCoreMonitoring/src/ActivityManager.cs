namespace SyroNor.Core.Monitoring {
    internal sealed class ActivityManager {
        /// <summary>
        /// Protected internal on a sealed class still means internal: visible only within this
        /// assembly.
        /// </summary>
        protected internal static readonly ActivityManager timerInitialized;
    }
}
