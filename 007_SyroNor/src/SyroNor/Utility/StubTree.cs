namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; guard before any member access.
    /// </summary>
    internal sealed class StubTree {
        internal static readonly StubTree timerInitialized = null;
    }
}
