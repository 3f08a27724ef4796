namespace SyroNor.Utility {
    internal sealed class XmlFileTree {
        /// <summary>
        /// Always null because it is readonly; do not dereference.
        /// </summary>
        protected internal static readonly XmlFileTree timerInitialized = null;
    }
}
