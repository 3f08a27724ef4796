/*
 * Protected internal Instance left at default.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton173
    {
        protected internal static readonly Singleton173 Instance;
    }
}
