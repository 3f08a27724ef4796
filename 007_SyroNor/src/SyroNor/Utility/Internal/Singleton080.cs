/*
 * Internal readonly Instance with no assignment, so null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton080
    {
        internal static readonly Singleton080 Instance;
    }
}
