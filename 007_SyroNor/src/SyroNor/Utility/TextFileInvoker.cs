namespace SyroNor.Utility {
    /// <summary>
    /// Null for the process lifetime since it is readonly.
    /// </summary>
    internal sealed class TextFileInvoker {
        internal static readonly TextFileInvoker timerInitialized = null;
    }
}
