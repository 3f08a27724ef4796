namespace SyroNor.Core.Monitoring {
    using System.Collections.Generic;
    using SyroNor.Core.Monitoring;

    internal sealed class DeploymentSite {
        /// <summary>
        /// List&lt;T&gt; is not synchronized, so concurrent writers to this shared list need
        /// outside locking.
        /// </summary>
        internal static List<TreeNodeHelper.LineCollection> timerInitialized;
    }
}
