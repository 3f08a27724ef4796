namespace SyroNor.Utility {
    /// <summary>
    /// Not readonly, so other code may assign a timer; check for null first.
    /// </summary>
    internal sealed class StreamQueue {
        internal static System.Threading.Timer timerInitialized = null;
    }
}
