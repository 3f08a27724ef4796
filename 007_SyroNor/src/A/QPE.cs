/*
 * Delegate type for events that carry an HPE argument, in sender-and-args form.
 */
namespace A
{
    internal delegate void SecondaryEventHandler(object sender, HPE e);
}
