namespace SyroNor.Core.Monitoring {
    internal sealed class DialogScope {
        /// <summary>
        /// Readonly: only a static constructor of this class could give it a value.
        /// </summary>
        internal static readonly DialogScope timerInitialized;
    }
}
