namespace SyroNor.Utility {
    /// <summary>
    /// Always null: it is readonly and set to null here, so callers must never dereference it.
    /// </summary>
    internal sealed class StreamEditor {
        protected internal static readonly StreamEditor timerInitialized = null;
    }
}
