namespace SyroNor.Core.Monitoring {
    internal sealed class CommandList {
        /// <summary>
        /// Readonly static: an assignment outside this class's static constructor fails to compile.
        /// </summary>
        internal static readonly CommandList timerInitialized;
    }
}
