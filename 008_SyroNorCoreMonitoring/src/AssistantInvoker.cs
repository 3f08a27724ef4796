namespace SyroNor.Core.Monitoring {
    internal sealed class AssistantInvoker {
        /// <summary>
        /// Readonly: only a static constructor of this class could give it a value.
        /// </summary>
        internal static readonly AssistantInvoker timerInitialized;
    }
}
