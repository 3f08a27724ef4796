/*
 * Sealed type whose Instance nothing in the class assigns.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class Singleton090
    {
        protected internal static readonly Singleton090 Instance;
    }
}
