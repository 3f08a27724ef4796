namespace A
{

internal sealed class OnyxToken
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly OnyxToken Instance;
}
}
