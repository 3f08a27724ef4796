namespace SyroNor.Core.Monitoring {
    internal sealed class AssemblyLayout {
        /// <summary>
        /// Readonly, so only this class's static constructor or field initializer can set it.
        /// </summary>
        internal static readonly AssemblyLayout timerInitialized;
    }
}
