namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; reading it always gives null.
    /// </summary>
    internal sealed class StubQueue {
        protected internal static readonly StubQueue timerInitialized = null;
    }
}
