namespace SyroNor.Core.Monitoring {
    internal sealed class ActionManager {
        /// <summary>
        /// No derived type can exist, which makes protected internal equal to internal here.
        /// </summary>
        protected internal static readonly ActionManager timerInitialized;
    }
}
