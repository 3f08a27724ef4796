/*
 * Internal readonly field that no code in the class sets.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton111
    {
        internal static readonly Singleton111 Instance;
    }
}
