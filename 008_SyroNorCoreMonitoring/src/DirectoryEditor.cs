namespace SyroNor.Core.Monitoring {
    internal sealed class DirectoryEditor {
        /// <summary>
        /// The class is sealed, so protected internal grants nothing beyond internal access.
        /// </summary>
        protected internal static readonly DirectoryEditor timerInitialized;
    }
}
