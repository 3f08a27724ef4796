namespace SyroNor.Core.Monitoring {
    internal sealed class DatabaseLayout {
        /// <summary>
        /// The class is sealed, so protected internal grants nothing beyond internal access.
        /// </summary>
        protected internal static readonly DatabaseLayout timerInitialized;
    }
}
