namespace SyroNor.Core.Monitoring {
    using System;
    using System.Management;

    internal sealed class DatabaseSerializer {
        /// <summary>
        /// The default is null, so calling this ManagementObject test before it is assigned throws
        /// NullReferenceException.
        /// </summary>
        internal static Func<ManagementObject, bool> timerInitialized;
    }
}
