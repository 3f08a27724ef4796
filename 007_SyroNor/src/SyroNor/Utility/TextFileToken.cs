namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null, so it can never change.
    /// </summary>
    internal sealed class TextFileToken {
        internal static readonly TextFileToken timerInitialized = null;
    }
}
