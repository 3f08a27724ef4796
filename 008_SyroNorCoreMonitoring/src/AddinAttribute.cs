namespace SyroNor.Core.Monitoring {
    internal sealed class AddinAttribute {
        /// <summary>
        /// This declaration has no initializer, so readers must allow for null.
        /// </summary>
        internal static readonly AddinAttribute timerInitialized;
    }
}
