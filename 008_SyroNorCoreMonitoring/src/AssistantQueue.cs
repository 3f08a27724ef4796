namespace SyroNor.Core.Monitoring {
    internal sealed class AssistantQueue {
        /// <summary>
        /// Sealed type: protected internal widens nothing past assembly-wide visibility.
        /// </summary>
        protected internal static readonly AssistantQueue timerInitialized;
    }
}
