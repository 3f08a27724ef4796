/*
 * Internal Instance with no initializer, so it holds null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton048
    {
        internal static readonly Singleton048 Instance;
    }
}
