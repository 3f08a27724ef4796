namespace SyroNor.Utility {
    internal sealed class ToolboxStack {
        /// <summary>
        /// Readonly and null for the process lifetime.
        /// </summary>
        internal static readonly ToolboxStack timerInitialized = null;
    }
}
