namespace SyroNor.Utility {
    /// <summary>
    /// Readonly and set to null; guard any use.
    /// </summary>
    internal sealed class ToolbarService {
        internal static readonly ToolbarService timerInitialized = null;
    }
}
