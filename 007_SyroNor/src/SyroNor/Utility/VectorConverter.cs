namespace SyroNor.Utility {
    internal sealed class VectorConverter {
        /// <summary>
        /// Always null because it is readonly; do not dereference.
        /// </summary>
        protected internal static readonly VectorConverter timerInitialized = null;
    }
}
