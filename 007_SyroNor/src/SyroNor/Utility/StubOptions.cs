namespace SyroNor.Utility {
    /// <summary>
    /// Plain int enum without Flags; the values 0, 1 and 2 are distinct states, not bits.
    /// </summary>
    internal enum StubOptions : int {
        timerInitialized = 0,
        optionsSet = 1,
        cancelPosition = 2,
    }
}
