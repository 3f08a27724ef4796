namespace SyroNor.Core.Monitoring {
    internal sealed class DeviceDesigner {
        /// <summary>
        /// Sealed type: the protected part of the modifier adds no reachable access.
        /// </summary>
        protected internal static readonly DeviceDesigner timerInitialized;
    }
}
