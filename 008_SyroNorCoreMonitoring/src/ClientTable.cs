namespace SyroNor.Core.Monitoring {
    internal sealed class ClientTable {
        /// <summary>
        /// Sealed type: the protected part of the modifier opens no extra access path.
        /// </summary>
        protected internal static readonly ClientTable timerInitialized;
    }
}
