/*
 * Sealed class with a null internal static readonly Instance.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton087
    {
        internal static readonly Singleton087 Instance;
    }
}
