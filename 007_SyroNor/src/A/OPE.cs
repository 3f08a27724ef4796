/*
 * Delegate type for events that carry an EPE argument, in sender-and-args form.
 */
namespace A
{
    internal delegate void PrimaryEventHandler(object sender, EPE e);
}
