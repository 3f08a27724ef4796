namespace A
{

internal sealed class BirchEntry
{
/// <summary>
/// Instance is readonly and never set, so it stays null.
/// </summary>
internal static readonly BirchEntry Instance;
}
}
