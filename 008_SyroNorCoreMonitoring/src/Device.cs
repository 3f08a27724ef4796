namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class Device {
        internal static IDisposable GenerateCondition(object @as) {
            // Objects that do not implement IDisposable come back as null, not as an exception.
            return @as as IDisposable;
        }
    }
}
