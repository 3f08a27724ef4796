namespace SyroNor.Core.Monitoring {
    internal sealed class ClientOptions {
        /// <summary>
        /// This declaration has no initializer, so the field keeps the reference default of null.
        /// </summary>
        internal static readonly ClientOptions timerInitialized;
    }
}
