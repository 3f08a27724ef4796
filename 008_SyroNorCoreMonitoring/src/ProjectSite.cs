namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class ProjectSite {
        internal static RuntimeTypeHandle GenerateCondition() {
            // Handle of MulticastDelegate, the base of every delegate type such as EventHandler.
            return typeof(MulticastDelegate).TypeHandle;
        }
    }
}
