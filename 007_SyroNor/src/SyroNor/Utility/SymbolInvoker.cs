namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; reading it always yields null.
    /// </summary>
    internal sealed class SymbolInvoker {
        internal static readonly SymbolInvoker timerInitialized = null;
    }
}
