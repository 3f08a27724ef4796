namespace SyroNor.Utility {
    /// <summary>
    /// Always null because it is readonly; guard any use.
    /// </summary>
    internal sealed class Stub {
        protected internal static readonly Stub timerInitialized = null;
    }
}
