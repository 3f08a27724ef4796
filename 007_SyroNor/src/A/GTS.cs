namespace A
{

/// <summary>
/// Handlers take the sender and a KTS argument and return nothing.
/// </summary>
internal delegate void NotificationEventHandler(object sender, KTS e);
}
