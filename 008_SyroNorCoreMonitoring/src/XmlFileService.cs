namespace SyroNor.Core.Monitoring {
    using System;

    internal sealed class XmlFileService {
        internal static RuntimeTypeHandle GenerateCondition() {
            // Handle of System.Object, the root of every class hierarchy.
            return typeof(object).TypeHandle;
        }
    }
}
