namespace SyroNor.Core.Monitoring {
    internal sealed class AssemblyType {
        /// <summary>
        /// Readonly static, so code outside this class can read it but cannot assign it.
        /// </summary>
        internal static readonly AssemblyType timerInitialized;
    }
}
