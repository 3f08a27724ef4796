namespace SyroNor.DirectoryMonitor.Plugin.Sounds
{
    /// <summary>
    /// Reader of the plugin's number table (the player reads its flags from it). The table, a
    /// hidden manifest resource, is not in the repo, so every value reads as 0.
    /// </summary>
    internal static class SelectionConverter
    {
        internal static int FindConfig(int offset)
        {
            return 0;
        }
    }
}
