namespace SyroNor.Core.Monitoring {
    internal sealed class ComponentDictionary {
        /// <summary>
        /// No subclass is possible, so protected internal behaves exactly like internal.
        /// </summary>
        protected internal static readonly ComponentDictionary timerInitialized;
    }
}
