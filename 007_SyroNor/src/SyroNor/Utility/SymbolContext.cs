namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and set to null, so it can never change.
    /// </summary>
    internal sealed class SymbolContext {
        internal static readonly SymbolContext timerInitialized = null;
    }
}
