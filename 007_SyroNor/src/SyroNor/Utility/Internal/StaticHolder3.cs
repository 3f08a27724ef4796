/*
 * Declares only a self-typed static field left unassigned.
 */
namespace SyroNor.Utility.Internal
{
    internal sealed class StaticHolder3
    {
        internal static readonly StaticHolder3 Instance;
    }
}
