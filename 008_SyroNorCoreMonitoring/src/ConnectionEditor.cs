namespace SyroNor.Core.Monitoring {
    using System.Threading;

    internal sealed class ConnectionEditor {
        /// <summary>
        /// Each Set releases one waiting thread and then resets, so two waiters need two Sets.
        /// </summary>
        internal static AutoResetEvent timerInitialized;
    }
}
