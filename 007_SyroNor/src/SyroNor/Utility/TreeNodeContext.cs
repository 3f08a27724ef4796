namespace SyroNor.Utility {
    internal sealed class TreeNodeContext {
        /// <summary>
        /// Always null; guard any member access.
        /// </summary>
        internal static readonly TreeNodeContext timerInitialized = null;
    }
}
