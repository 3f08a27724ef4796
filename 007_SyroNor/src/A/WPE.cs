/*
 * Delegate type for events that carry an IPE argument, in sender-and-args form.
 */
namespace A
{
    internal delegate void AuxiliaryEventHandler(object sender, IPE e);
}
