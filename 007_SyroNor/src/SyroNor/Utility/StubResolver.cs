namespace SyroNor.Utility {
    /// <summary>
    /// Always null since it is readonly; do not dereference.
    /// </summary>
    internal sealed class StubResolver {
        internal static readonly StubResolver timerInitialized = null;
    }
}
