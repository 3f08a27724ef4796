namespace SyroNor.Core.Monitoring {
    internal sealed class ContextStack {
        /// <summary>
        /// One shared slot for the whole AppDomain, readable anywhere in this assembly.
        /// </summary>
        internal static readonly ContextStack timerInitialized;
    }
}
