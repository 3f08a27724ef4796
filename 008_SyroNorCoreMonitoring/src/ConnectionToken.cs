namespace SyroNor.Core.Monitoring {
    internal sealed class ConnectionToken {
        /// <summary>
        /// This declaration has no initializer, so the field keeps the reference default of null.
        /// </summary>
        internal static readonly ConnectionToken timerInitialized;
    }
}
