namespace SyroNor.Utility {
    /// <summary>
    /// Null for the process lifetime since it is readonly.
    /// </summary>
    internal sealed class ToolbarQueue {
        protected internal static readonly ToolbarQueue timerInitialized = null;
    }
}
