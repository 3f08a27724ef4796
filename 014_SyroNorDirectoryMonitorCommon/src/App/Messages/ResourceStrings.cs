namespace App.Messages
{
    /// <summary>
    /// Reader of this part's hidden string table (log texts, WMI query and property names). The
    /// table is not part of the build, so every lookup gives null.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string GetString(int offset)
        {
            return null;
        }
    }
}
