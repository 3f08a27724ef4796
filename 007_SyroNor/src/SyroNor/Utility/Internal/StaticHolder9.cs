/*
 * Internal readonly Instance left null in this class.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class StaticHolder9
    {
        internal static readonly StaticHolder9 Instance;
    }
}
