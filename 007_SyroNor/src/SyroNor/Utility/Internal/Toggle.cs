/*
 * Two-state switch. Off is 0, so default(Toggle) equals Off.
 */
namespace SyroNor.Utility.Internal
{
    internal enum Toggle
    {
        Off = 0,
        On = 1
    }
}
