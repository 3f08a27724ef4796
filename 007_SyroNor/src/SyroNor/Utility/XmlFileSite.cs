namespace SyroNor.Utility {
    internal sealed class XmlFileSite {
        /// <summary>
        /// Readonly and null for the process lifetime.
        /// </summary>
        protected internal static readonly XmlFileSite timerInitialized = null;
    }
}
