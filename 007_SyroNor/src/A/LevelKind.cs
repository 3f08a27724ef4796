/*
 * Five ordered levels from None (0) to Fourth (4), which can be compared numerically.
 */
namespace A
{
    internal enum LevelKind
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4
    }
}
