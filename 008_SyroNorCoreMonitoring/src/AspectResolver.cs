namespace SyroNor.Core.Monitoring {
    internal sealed class AspectResolver {
        /// <summary>
        /// No derived type can exist, which makes protected internal equal to internal.
        /// </summary>
        protected internal static readonly AspectResolver timerInitialized;
    }
}
