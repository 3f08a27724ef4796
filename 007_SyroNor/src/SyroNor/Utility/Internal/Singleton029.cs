/*
 * Nothing sets Instance, so any reader gets null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton029
    {
        protected internal static readonly Singleton029 Instance;
    }
}
