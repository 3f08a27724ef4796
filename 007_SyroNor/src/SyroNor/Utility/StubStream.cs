namespace SyroNor.Utility {
    /// <summary>
    /// Always null; this type does not derive from Stream.
    /// </summary>
    internal sealed class StubStream {
        protected internal static readonly StubStream timerInitialized = null;
    }
}
