/*
 * Internal Instance with no initializer, so reading it yields null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton089
    {
        internal static readonly Singleton089 Instance;
    }
}
