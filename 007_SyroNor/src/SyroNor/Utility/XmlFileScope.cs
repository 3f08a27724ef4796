namespace SyroNor.Utility {
    internal sealed class XmlFileScope {
        /// <summary>
        /// Readonly null field; reading it always yields null.
        /// </summary>
        protected internal static readonly XmlFileScope timerInitialized = null;
    }
}
