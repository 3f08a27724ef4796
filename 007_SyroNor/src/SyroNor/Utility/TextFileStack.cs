namespace SyroNor.Utility {
    /// <summary>
    /// Not readonly, so an array may be assigned later; it starts null, so check before indexing.
    /// </summary>
    internal sealed class TextFileStack {
        internal static int[] timerInitialized = null;
    }
}
