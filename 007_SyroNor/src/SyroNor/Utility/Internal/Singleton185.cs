/*
 * Internal readonly Instance of its own type, left null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton185
    {
        internal static readonly Singleton185 Instance;
    }
}
