/*
 * Internal Instance has no initializer, so it holds null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton187
    {
        internal static readonly Singleton187 Instance;
    }
}
