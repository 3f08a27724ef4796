/*
 * A three-valued state where None is the zero default, followed by First and Second.
 */
namespace A
{
    internal enum AuxiliaryState
    {
        None = 0,
        First = 1,
        Second = 2
    }
}
