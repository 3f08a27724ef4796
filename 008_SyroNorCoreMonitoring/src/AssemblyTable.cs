namespace SyroNor.Core.Monitoring {
    internal sealed class AssemblyTable {
        /// <summary>
        /// This declaration has no initializer, so readers must allow for a null value.
        /// </summary>
        internal static readonly AssemblyTable timerInitialized;
    }
}
