namespace SyroNor.Utility {
    /// <summary>
    /// Always null because it is readonly; do not dereference.
    /// </summary>
    internal sealed class TemplateService {
        protected internal static readonly TemplateService timerInitialized = null;
    }
}
