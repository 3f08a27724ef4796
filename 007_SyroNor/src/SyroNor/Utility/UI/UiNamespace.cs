namespace SyroNor.Utility.UI
{
    // The plugins import SyroNor.Utility.UI but call nothing from it; this keeps the namespace
    // present so those files compile.
    internal static class UiNamespace
    {
    }
}
