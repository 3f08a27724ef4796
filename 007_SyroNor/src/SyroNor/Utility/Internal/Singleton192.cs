/*
 * Instance without an initializer remains null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton192
    {
        protected internal static readonly Singleton192 Instance;
    }
}
