namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null for the process lifetime; any dereference throws NullReferenceException.
    /// </summary>
    internal sealed class StreamHelper {
        protected internal static readonly StreamHelper timerInitialized = null;
    }
}
