namespace SyroNor.Core.Monitoring {
    internal sealed class ActivatorInvoker {
        /// <summary>
        /// Readonly static, so code outside this class can read it, but assigning it fails to
        /// compile.
        /// </summary>
        internal static readonly ActivatorInvoker timerInitialized;
    }
}
