namespace SyroNor.Core.Monitoring {
    internal sealed class DialogFactory {
        /// <summary>
        /// This declaration has no initializer, so readers must allow for a null value.
        /// </summary>
        internal static readonly DialogFactory timerInitialized;
    }
}
