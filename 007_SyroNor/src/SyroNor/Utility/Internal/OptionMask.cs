/*
 * Power-of-two options with no zero member, so default(OptionMask) has no name.
 */
namespace SyroNor.Utility.Internal
{
    internal enum OptionMask
    {
        Option1 = 2,
        Option2 = 4,
        Option3 = 8
    }
}
