namespace SyroNor.Utility {
    /// <summary>
    /// Stays null for good; guard any member access.
    /// </summary>
    internal sealed class SymbolSet {
        protected internal static readonly SymbolSet timerInitialized = null;
    }
}
