namespace SyroNor.Utility {
    internal sealed class XmlFileResolver {
        /// <summary>
        /// Null for good because it is readonly; do not dereference.
        /// </summary>
        internal static readonly XmlFileResolver timerInitialized = null;
    }
}
