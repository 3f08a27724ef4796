namespace SyroNor.Utility {
    internal sealed class TreeNodeSet {
        /// <summary>
        /// Readonly and set to null, so it cannot change.
        /// </summary>
        internal static readonly TreeNodeSet timerInitialized = null;
    }
}
