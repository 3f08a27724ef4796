namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; reading it always yields null.
    /// </summary>
    internal sealed class ToolbarProvider {
        internal static readonly ToolbarProvider timerInitialized = null;
    }
}
