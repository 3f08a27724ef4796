namespace SyroNor.Core.Monitoring {
    internal sealed class ConfigTree {
        /// <summary>
        /// The class is sealed, so protected internal equals internal visibility here.
        /// </summary>
        protected internal static readonly ConfigTree timerInitialized;
    }
}
