namespace SyroNor.Utility {
    internal sealed class TreeNodeService {
        /// <summary>
        /// Null for good because it is readonly; do not dereference.
        /// </summary>
        protected internal static readonly TreeNodeService timerInitialized = null;
    }
}
