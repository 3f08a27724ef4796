namespace SyroNor.Utility {
    /// <summary>
    /// On a sealed class, protected internal acts as internal; the value stays null.
    /// </summary>
    internal sealed class StreamStack {
        protected internal static readonly StreamStack timerInitialized = null;
    }
}
