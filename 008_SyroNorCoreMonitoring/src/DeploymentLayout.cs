namespace SyroNor.Core.Monitoring {
    internal sealed class DeploymentLayout {
        /// <summary>
        /// This declaration has no initializer, so the field holds the reference default of null.
        /// </summary>
        internal static readonly DeploymentLayout timerInitialized;
    }
}
