/*
 * Internal readonly Instance without an initializer.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton094
    {
        internal static readonly Singleton094 Instance;
    }
}
