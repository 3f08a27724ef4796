namespace SyroNor.Utility {
    internal sealed class XmlFileOptions {
        /// <summary>
        /// Readonly and set to null, so it can never change.
        /// </summary>
        protected internal static readonly XmlFileOptions timerInitialized = null;
    }
}
