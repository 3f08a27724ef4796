/*
 * A three-valued state where None is the zero default, followed by First and Second.
 */
namespace A
{
    internal enum PrimaryState
    {
        None = 0,
        First = 1,
        Second = 2
    }
}
