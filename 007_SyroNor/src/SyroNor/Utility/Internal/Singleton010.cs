/*
 * Has a self-typed Instance field that is left at null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton010
    {
        internal static readonly Singleton010 Instance;
    }
}
