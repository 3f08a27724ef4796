namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; any dereference throws.
    /// </summary>
    internal sealed class TextFileSet {
        internal static readonly TextFileSet timerInitialized = null;
    }
}
