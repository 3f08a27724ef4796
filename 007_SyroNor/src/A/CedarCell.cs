namespace A
{

internal sealed class CedarCell
{
/// <summary>
/// Instance is readonly with no initializer, so it stays null.
/// </summary>
protected internal static readonly CedarCell Instance;
}
}
