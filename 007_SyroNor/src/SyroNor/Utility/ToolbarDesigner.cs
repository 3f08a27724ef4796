namespace SyroNor.Utility {
    /// <summary>
    /// Always null because it is readonly; do not dereference.
    /// </summary>
    internal sealed class ToolbarDesigner {
        protected internal static readonly ToolbarDesigner timerInitialized = null;
    }
}
