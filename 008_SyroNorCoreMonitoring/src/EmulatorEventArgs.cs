namespace SyroNor.Core.Monitoring {
    using System;
    using SyroNor.Core.Plugin;

    internal sealed class EmulatorEventArgs {
        internal static EventHandler<MonitoringEventArgs> GenerateCondition(object @as) {
            // Throws unless the object is null or an EventHandler of MonitoringEventArgs.
            return (EventHandler<MonitoringEventArgs>)@as;
        }
    }
}
