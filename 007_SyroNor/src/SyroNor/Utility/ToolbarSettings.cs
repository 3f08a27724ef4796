namespace SyroNor.Utility {
    /// <summary>
    /// Always null; protected internal on a sealed type means internal.
    /// </summary>
    internal sealed class ToolbarSettings {
        protected internal static readonly ToolbarSettings timerInitialized = null;
    }
}
