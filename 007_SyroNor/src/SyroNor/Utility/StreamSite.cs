namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; it can never hold an instance of this type.
    /// </summary>
    internal sealed class StreamSite {
        internal static readonly StreamSite timerInitialized = null;
    }
}
