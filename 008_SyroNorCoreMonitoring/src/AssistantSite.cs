namespace SyroNor.Core.Monitoring {
    internal sealed class AssistantSite {
        /// <summary>
        /// The class is sealed, so the protected part of the modifier opens no extra access.
        /// </summary>
        protected internal static readonly AssistantSite timerInitialized;
    }
}
