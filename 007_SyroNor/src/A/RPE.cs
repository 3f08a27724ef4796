/*
 * Delegate type for events that carry a PPE argument, in sender-and-args form.
 */
namespace A
{
    internal delegate void TertiaryEventHandler(object sender, PPE e);
}
