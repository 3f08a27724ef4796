namespace App.Messages
{
    /// <summary>Web addresses the product falls back to when no OEM settings name others.</summary>
    internal static class UrlConstants
    {
        /// <summary>Support and purchase page used until the OEM settings file gives its own.</summary>
        public const string DefaultUrl = "https://www.example.com/directorymonitor";
    }
}
