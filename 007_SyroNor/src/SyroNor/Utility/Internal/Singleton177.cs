/*
 * Protected internal readonly Instance that stays null.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton177
    {
        protected internal static readonly Singleton177 Instance;
    }
}
