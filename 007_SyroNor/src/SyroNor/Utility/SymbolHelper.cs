namespace SyroNor.Utility {
    /// <summary>
    /// No Flags attribute, yet the values are powers of two, so they can still be combined with
    /// bitwise OR.
    /// </summary>
    internal enum SymbolHelper : int {
        /// <summary>
        /// Zero is the empty combination, and (x &amp; 0) != 0 is never true.
        /// </summary>
        timerInitialized = 0,
        optionsSet = 1,
        cancelPosition = 2,
        parentLog = 4,
        childManager = 8,
        nameLength = 16,
        rootData = 32,
        filterToken = 64,
        parentHandler = 128,
        pathDisposed = 256,
        rootLog = 512,
        pathEnabled = 1024,
        handlerID = 2048,
        childAddress = 4096,
        namesSet = 8192,
        rootWindow = 16384,
        colorAvailable = 32768,
        optionsID = 65536,
        windowCache = 131072,
        activeFont = 262144,
        rootPropStore = 524288,
        nodeID = 1048576,
        parentLock = 2097152,
        firstWrapper = 4194304,
        activeLog = 8388608,
        lineEnabled = 16777216,
        reason = 33554432,
        namesID = 67108864,
        sessionInstance = 134217728,
        managerDisposed = 268435456,
        cancel = 536870912,
        /// <summary>
        /// Highest bit available in a signed int; the next power of two would overflow int.
        /// </summary>
        messageAvailable = 1073741824,
    }
}
