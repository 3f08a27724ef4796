namespace SyroNor.Utility {
    /// <summary>
    /// Not readonly, so it may be assigned later; it starts null, so check before use.
    /// </summary>
    internal sealed class Symbol {
        internal static System.Type timerInitialized = null;
    }
}
