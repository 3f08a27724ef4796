/*
 * Internal Instance with no initializer, so it reads null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class StaticHolder2
    {
        internal static readonly StaticHolder2 Instance;
    }
}
