namespace SyroNor.Utility {
    /// <summary>
    /// Always null because it is readonly; do not dereference.
    /// </summary>
    internal sealed class SymbolSerializer {
        protected internal static readonly SymbolSerializer timerInitialized = null;
    }
}
