/*
 * Implicit values are 0, 1 and 2, so an unset field defaults to First.
 */
namespace SyroNor.Utility.Internal
{
    internal enum SelectionKind
    {
        First,
        Second,
        Third
    }
}
