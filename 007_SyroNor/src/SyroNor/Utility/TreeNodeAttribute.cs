namespace SyroNor.Utility {
    internal sealed class TreeNodeAttribute {
        /// <summary>
        /// Not derived from Attribute; the field stays null.
        /// </summary>
        protected internal static readonly TreeNodeAttribute timerInitialized = null;
    }
}
