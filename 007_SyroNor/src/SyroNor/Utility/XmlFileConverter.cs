namespace SyroNor.Utility {
    internal sealed class XmlFileConverter {
        /// <summary>
        /// Always null since it is readonly; guard any use.
        /// </summary>
        internal static readonly XmlFileConverter timerInitialized = null;
    }
}
