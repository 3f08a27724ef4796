namespace SyroNor.Utility {
    /// <summary>
    /// Always null because it is readonly; do not dereference.
    /// </summary>
    internal sealed class SymbolDictionary {
        protected internal static readonly SymbolDictionary timerInitialized = null;
    }
}
