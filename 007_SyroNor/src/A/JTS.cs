namespace A
{

/// <summary>
/// Handlers take the sender and a CTS argument and return nothing.
/// </summary>
internal delegate void StatusEventHandler(object sender, CTS e);
}
