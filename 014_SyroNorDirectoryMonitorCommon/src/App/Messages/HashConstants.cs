namespace App.Messages
{
    /// <summary>
    /// Reader of this part's hidden number table (timer due times and periods). The table is not
    /// part of the build, so every lookup gives 0.
    /// </summary>
    internal static class HashConstants
    {
        internal static int GetInt32(int offset)
        {
            return 0;
        }
    }
}
