namespace SyroNor.Core.Monitoring {
    internal sealed class BookmarkScope {
        /// <summary>
        /// The class is sealed, so the protected part of the modifier adds no reachable access.
        /// </summary>
        protected internal static readonly BookmarkScope timerInitialized;
    }
}
