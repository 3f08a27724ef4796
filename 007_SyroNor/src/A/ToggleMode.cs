/*
 * A two-valued mode; Default is zero, so a field that was never set reads as Default.
 */
namespace A
{
    internal enum ToggleMode
    {
        Default = 0,
        Alternate = 1
    }
}
