namespace SyroNor.Utility {
    /// <summary>
    /// Always null; check before any member access.
    /// </summary>
    internal sealed class TextFileSite {
        internal static readonly TextFileSite timerInitialized = null;
    }
}
