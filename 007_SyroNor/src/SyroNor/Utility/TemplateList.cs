namespace SyroNor.Utility {
    /// <summary>
    /// Readonly null field; it never holds a list instance.
    /// </summary>
    internal sealed class TemplateList {
        protected internal static readonly TemplateList timerInitialized = null;
    }
}
