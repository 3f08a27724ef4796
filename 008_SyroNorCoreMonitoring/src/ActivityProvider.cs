namespace SyroNor.Core.Monitoring {
    using System.Threading;

    internal sealed class ActivityProvider {
        /// <summary>
        /// Mutable and shared. Tokens already handed out stay bound to the old source after
        /// reassignment.
        /// </summary>
        internal static CancellationTokenSource timerInitialized;
    }
}
