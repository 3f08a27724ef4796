namespace SyroNor.Core.Monitoring {
    internal sealed class DeviceSet {
        /// <summary>
        /// The class is sealed, so protected internal equals internal visibility here.
        /// </summary>
        protected internal static readonly DeviceSet timerInitialized;
    }
}
