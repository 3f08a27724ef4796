/*
 * Sealed type with an internal readonly Instance left null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton053
    {
        internal static readonly Singleton053 Instance;
    }
}
