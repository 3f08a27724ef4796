namespace SyroNor.Utility {
    /// <summary>
    /// Despite the name this does not derive from Attribute; the field stays null.
    /// </summary>
    internal sealed class StubAttribute {
        internal static readonly StubAttribute timerInitialized = null;
    }
}
