namespace SyroNor.Core.Monitoring {
    internal sealed class DialogCollection {
        /// <summary>
        /// Readonly static: outside code reads it, but only this class's static constructor may
        /// write it.
        /// </summary>
        internal static readonly DialogCollection timerInitialized;
    }
}
