namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and null, so it never refers to a helper instance.
    /// </summary>
    internal sealed class TextFileHelper {
        protected internal static readonly TextFileHelper timerInitialized = null;
    }
}
