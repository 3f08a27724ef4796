namespace SyroNor.Core.Monitoring {
    internal sealed class DirectoryStack {
        /// <summary>
        /// Sealed type: the protected part of the modifier opens no extra access path.
        /// </summary>
        protected internal static readonly DirectoryStack timerInitialized;
    }
}
