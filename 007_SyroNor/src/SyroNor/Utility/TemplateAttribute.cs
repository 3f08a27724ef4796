namespace SyroNor.Utility {
    /// <summary>
    /// Not an Attribute subclass, so it cannot be applied; the field is null.
    /// </summary>
    internal sealed class TemplateAttribute {
        internal static readonly TemplateAttribute timerInitialized = null;
    }
}
