/*
 * Declares only a self-typed static readonly field, which is left null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton003
    {
        protected internal static readonly Singleton003 Instance;
    }
}
