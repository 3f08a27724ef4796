namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null, so it never refers to a designer instance.
    /// </summary>
    internal sealed class StubDesigner {
        internal static readonly StubDesigner timerInitialized = null;
    }
}
