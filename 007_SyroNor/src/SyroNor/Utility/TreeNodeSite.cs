namespace SyroNor.Utility {
    /// <summary>
    /// No Flags attribute, but 1, 2 and 4 are distinct bits and can be combined.
    /// </summary>
    internal enum TreeNodeSite : int {
        timerInitialized = 0,
        optionsSet = 1,
        cancelPosition = 2,
        parentLog = 4,
    }
}
