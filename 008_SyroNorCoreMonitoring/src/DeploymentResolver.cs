namespace SyroNor.Core.Monitoring {
    internal sealed class DeploymentResolver {
        /// <summary>
        /// One shared slot for the whole AppDomain, readable anywhere in this assembly.
        /// </summary>
        internal static readonly DeploymentResolver timerInitialized;
    }
}
