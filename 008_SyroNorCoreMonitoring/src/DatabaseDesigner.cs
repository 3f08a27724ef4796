namespace SyroNor.Core.Monitoring {
    internal sealed class DatabaseDesigner {
        /// <summary>
        /// Sealed type: protected internal widens nothing past assembly-wide visibility.
        /// </summary>
        protected internal static readonly DatabaseDesigner timerInitialized;
    }
}
