namespace SyroNor.Core.Monitoring {
    internal sealed class DirectoryLoader {
        /// <summary>
        /// This declaration has no initializer, so the field keeps the reference default of null.
        /// </summary>
        internal static readonly DirectoryLoader timerInitialized;
    }
}
