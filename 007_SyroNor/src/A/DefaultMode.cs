/*
 * A single-member enum whose only value, Default, is also its zero default.
 */
namespace A
{
    internal enum DefaultMode
    {
        Default = 0
    }
}
