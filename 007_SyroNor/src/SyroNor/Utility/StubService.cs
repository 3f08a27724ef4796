namespace SyroNor.Utility {
    /// <summary>
    /// Null for the process lifetime because it is readonly.
    /// </summary>
    internal sealed class StubService {
        internal static readonly StubService timerInitialized = null;
    }
}
