namespace A
{

internal sealed class OnyxCell
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
internal static readonly OnyxCell Instance;
}
}
