namespace SyroNor.Core.Monitoring {
    using System;
    using SyroNor.Core.Monitoring;

    internal sealed class Component {
        /// <summary>
        /// The default is null, so invoking the predicate before it is assigned throws
        /// NullReferenceException.
        /// </summary>
        internal static Predicate<TreeNodeHelper.LineCollection> timerInitialized;
    }
}
