/*
 * Power-of-two members combine with bitwise OR, though the enum lacks [Flags].
 */
namespace SyroNor.Utility.Internal
{
    internal enum CapabilityKind
    {
        None = 0,
        Capability1 = 1,
        Capability2 = 2,
        Capability3 = 4,
        Capability4 = 8,
        Capability5 = 16
    }
}
