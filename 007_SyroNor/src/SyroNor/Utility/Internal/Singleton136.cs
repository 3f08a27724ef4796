/*
 * Internal Instance, so reads return null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton136
    {
        internal static readonly Singleton136 Instance;
    }
}
