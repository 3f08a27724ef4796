namespace SyroNor.Utility {
    internal sealed class XmlFileSet {
        /// <summary>
        /// Always null; protected internal on a sealed type means internal.
        /// </summary>
        protected internal static readonly XmlFileSet timerInitialized = null;
    }
}
