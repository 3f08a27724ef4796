namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class StoreToken {
        internal static void GenerateCondition(ref DateTime @as) {
            // Overwrites the caller's variable with DateTime.MinValue: Ticks zero, Kind
            // Unspecified.
            @as = default(DateTime);
        }
    }
}
