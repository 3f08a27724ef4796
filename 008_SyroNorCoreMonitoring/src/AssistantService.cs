namespace SyroNor.Core.Monitoring {
    internal sealed class AssistantService {
        /// <summary>
        /// One shared slot for the whole AppDomain, readable anywhere in this assembly.
        /// </summary>
        internal static readonly AssistantService timerInitialized;
    }
}
