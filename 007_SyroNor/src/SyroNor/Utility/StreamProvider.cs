namespace SyroNor.Utility {
    /// <summary>
    /// Stays null for good since it is readonly; do not dereference.
    /// </summary>
    internal sealed class StreamProvider {
        internal static readonly StreamProvider timerInitialized = null;
    }
}
