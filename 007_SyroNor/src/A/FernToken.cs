namespace A
{

internal sealed class FernToken
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly FernToken Instance;
}
}
