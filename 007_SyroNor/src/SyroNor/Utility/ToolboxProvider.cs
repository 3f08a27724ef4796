namespace SyroNor.Utility {
    internal sealed class ToolboxProvider {
        /// <summary>
        /// Always null because it is readonly; do not dereference.
        /// </summary>
        internal static readonly ToolboxProvider timerInitialized = null;
    }
}
