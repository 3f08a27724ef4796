namespace SyroNor.Utility {
    internal sealed class TreeNodeResolver {
        /// <summary>
        /// Readonly null field; reading it always gives null.
        /// </summary>
        internal static readonly TreeNodeResolver timerInitialized = null;
    }
}
