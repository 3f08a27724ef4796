namespace SyroNor.Core.Monitoring {
    internal sealed class ContextSet {
        /// <summary>
        /// The class is sealed, so protected internal grants nothing beyond internal access.
        /// </summary>
        protected internal static readonly ContextSet timerInitialized;
    }
}
