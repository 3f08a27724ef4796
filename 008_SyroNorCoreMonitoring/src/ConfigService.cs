namespace SyroNor.Core.Monitoring {
    internal sealed class ConfigService {
        /// <summary>
        /// This declaration has no initializer, so readers must allow for a null value.
        /// </summary>
        internal static readonly ConfigService timerInitialized;
    }
}
