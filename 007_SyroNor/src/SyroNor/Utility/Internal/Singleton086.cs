/*
 * Readonly Instance that no code here gives a value.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton086
    {
        internal static readonly Singleton086 Instance;
    }
}
