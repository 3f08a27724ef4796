namespace SyroNor.Utility {
    internal sealed class ToolboxHelper {
        /// <summary>
        /// Readonly null field; it never holds an instance.
        /// </summary>
        internal static readonly ToolboxHelper timerInitialized = null;
    }
}
