namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null for the process lifetime.
    /// </summary>
    internal sealed class SymbolService {
        internal static readonly SymbolService timerInitialized = null;
    }
}
