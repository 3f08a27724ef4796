namespace A
{

internal sealed class UmberEntry
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly UmberEntry Instance;
}
}
