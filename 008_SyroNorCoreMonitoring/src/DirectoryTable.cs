namespace SyroNor.Core.Monitoring {
    using System;
    using System.Security.Principal;

    internal sealed class DirectoryTable {
        internal static RuntimeTypeHandle GenerateCondition() {
            // Handle of NTAccount. The value is the same on every call and needs no instance.
            return typeof(NTAccount).TypeHandle;
        }
    }
}
