namespace SyroNor.Core.Monitoring {
    internal sealed class AspectAttribute {
        /// <summary>
        /// This declaration has no initializer, so the field holds the reference default of null.
        /// </summary>
        internal static readonly AspectAttribute timerInitialized;
    }
}
