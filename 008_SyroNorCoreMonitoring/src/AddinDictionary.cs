namespace SyroNor.Core.Monitoring {
    internal sealed class AddinDictionary {
        /// <summary>
        /// Readonly static: outside code reads it, but only this class's static constructor may
        /// write it.
        /// </summary>
        internal static readonly AddinDictionary timerInitialized;
    }
}
