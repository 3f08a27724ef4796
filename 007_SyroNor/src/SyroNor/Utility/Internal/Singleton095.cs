/*
 * Sealed holder with a protected internal Instance left null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton095
    {
        protected internal static readonly Singleton095 Instance;
    }
}
