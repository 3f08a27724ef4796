namespace SyroNor.Utility {
    /// <summary>
    /// Flags over uint, so lastManager can use the top bit, 2147483648, which an int enum could not
    /// hold.
    /// </summary>
    [System.Flags]
    internal enum SymbolEditor : uint {
        timerInitialized = 0u,
        optionsSet = 1u,
        cancelPosition = 2u,
        parentLog = 4u,
        /// <summary>
        /// Not a single bit: 6 equals cancelPosition | parentLog (2 | 4), so a HasFlag test for it
        /// needs both bits.
        /// </summary>
        childManager = 6u,
        nameLength = 8u,
        rootData = 16u,
        filterToken = 32u,
        parentHandler = 64u,
        pathDisposed = 128u,
        rootLog = 256u,
        pathEnabled = 512u,
        handlerID = 1024u,
        childAddress = 2048u,
        namesSet = 4096u,
        rootWindow = 8192u,
        colorAvailable = 16384u,
        optionsID = 32768u,
        windowCache = 65536u,
        activeFont = 131072u,
        rootPropStore = 262144u,
        nodeID = 524288u,
        parentLock = 1048576u,
        firstWrapper = 2097152u,
        activeLog = 4194304u,
        lineEnabled = 8388608u,
        reason = 16777216u,
        namesID = 33554432u,
        sessionInstance = 67108864u,
        managerDisposed = 134217728u,
        cancel = 268435456u,
        messageAvailable = 536870912u,
        urlInitialized = 1073741824u,
        lastManager = 2147483648u,
        /// <summary>
        /// Combined mask: 32768 | 2048 | 1024 | 512 = 36352.
        /// </summary>
        sessionEnabled = optionsID | childAddress | handlerID | pathEnabled,
        /// <summary>
        /// Equals sessionEnabled plus rootPropStore: 36352 + 262144 = 298496.
        /// </summary>
        lastAddress = rootPropStore | optionsID | childAddress | handlerID | pathEnabled,
        /// <summary>
        /// Mask of nine single bits; a test with (value &amp; colorLength) != 0 matches any one of
        /// them.
        /// </summary>
        colorLength = cancel | namesID | activeFont | optionsID | colorAvailable | rootWindow | namesSet | rootLog | parentHandler,
        rootVariable = messageAvailable | sessionInstance | namesID | activeLog,
        /// <summary>
        /// namesID | activeFont | rootLog = 33554432 + 131072 + 256 = 33685760.
        /// </summary>
        outputDisposed = namesID | activeFont | rootLog,
    }
}
