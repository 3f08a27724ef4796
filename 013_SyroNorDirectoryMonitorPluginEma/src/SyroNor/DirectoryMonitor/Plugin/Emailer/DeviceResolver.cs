using SyroNor.DirectoryMonitor.Common;

namespace SyroNor.DirectoryMonitor.Plugin.Emailer {
    internal static class DeviceResolver {
        #region Constants and Fields
        internal static string names;
        internal static string optionsCount;
        internal static string optionsPosition;
        internal static string namesMap;
        internal static string fontMap;
        internal static string queryDisposed;
        internal static string userDataHandle;
        internal static string valuesInstance;
        internal static string cancelSet;
        internal static string addressToken;
        internal static string generatorSet;
        internal static string activeUri;
        internal static string currentName;
        internal static string pathDisposed;
        internal static string reasonList;
        internal static string propStoreCount;
        internal static string containerLength;
        internal static string windowToken;
        internal static string currentData;

        /// <summary>
        /// Longest allowed interval, one week in minutes: 7 × 24 × 60 = 10080.
        /// </summary>
        internal const decimal MinutesPerWeek = 10080m;

        /// <summary>
        /// One shared instance; readonly fixes only the reference, so a change to its members is
        /// seen by every user of Defaults.
        /// </summary>
        internal static readonly EmailerServerSettings Defaults = new EmailerServerSettings();
        #endregion
    }
}
