namespace SyroNor.Core.Monitoring {
    internal sealed class DeploymentType {
        /// <summary>
        /// No subclass is possible, so protected internal behaves exactly like internal.
        /// </summary>
        protected internal static readonly DeploymentType timerInitialized;
    }
}
