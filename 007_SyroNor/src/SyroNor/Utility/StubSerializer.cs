namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null; protected internal on a sealed type means internal.
    /// </summary>
    internal sealed class StubSerializer {
        protected internal static readonly StubSerializer timerInitialized = null;
    }
}
